/*
 * On start, sets the quality level to index 2 when the device model string matches one specific
 * model.
 */
using UnityEngine;

public class Quality : MonoBehaviour {

	void Start () 
	{
		if(SystemInfo.deviceModel == "samsung GT-P3110")
		{
			Debug.Log("dropping quality to Simple");
			QualitySettings.SetQualityLevel(2);
		}	
	}
}
