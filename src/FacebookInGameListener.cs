/*
 * Has empty Start and Update methods and keeps no state.
 */
using UnityEngine;
using static Const;

public class FacebookInGameListener : MonoBehaviour 
{

	void Start () 
    {
	}

	void Update()
	{}
	
}
