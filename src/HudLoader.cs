using UnityEngine;

public class HudLoader : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Loads the HUD scene on top of the current one so both stay loaded.
		Application.LoadLevelAdditive("hud");
	}
	

}
