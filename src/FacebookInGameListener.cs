using UnityEngine;
using Const;

/// <summary>
/// Empty listener with no behaviour.
/// </summary>
public class FacebookInGameListener : MonoBehaviour 
{

	void Start () 
    {
	}

	void Update()
	{}
	
}
