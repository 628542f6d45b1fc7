/*
 * Singleton set in Awake that passes show requests and visibility queries to its single assigned
 * UIRadar.
 */
using UnityEngine;

public class UIRadarMgr : MonoBehaviour {

	public UIRadar uiRadar;
	
#region Singleton
	private static UIRadarMgr _instance;
    public static UIRadarMgr Instance { get { return _instance; } }
	
	void Awake() 
	{
		_instance = this;
	}
#endregion

    public void ShowRadar(bool val)
    {
        uiRadar.ShowRadar(val);
    }


    public bool IsShowing()
    {
        return uiRadar.IsShowing;
    }

}
