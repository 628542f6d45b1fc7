/*
 * Destroys its own GameObject on start, so it never remains in the scene.
 */
using UnityEngine;

public class VersionHUDCheats : MonoBehaviour 
{
	public GUIStyle versionStyle;
	
	void Start ()
	{
		Destroy(this.gameObject);		
	}
}
