/*
 * Shows the player's last score from FacebookMgr, formatted by GlobalVars, on the small points
 * label and also on the big one when it is assigned.
 */
using UnityEngine;

public class FacebookNotSignedController : MonoBehaviour
{
    public GameObject playDescTextGO;
    public GameObject myPointsGO;
    public GameObject myPointsBigGO;

    private static FacebookNotSignedController _instance;
    public static FacebookNotSignedController Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
    }

    public void SetDynamicPointOnFace()
    {
        UILabel tmpLabel = myPointsGO.GetComponent<UILabel>();
        // GetLastScore is -1 before any score is cached or after logout.
        tmpLabel.text = GlobalVars.Instance.GetFormattedNumber(FacebookMgr.Instance.GetLastScore());

        if  (myPointsBigGO != null)
        {
            tmpLabel = myPointsBigGO.GetComponent<UILabel>();
            tmpLabel.text = GlobalVars.Instance.GetFormattedNumber(FacebookMgr.Instance.GetLastScore());
        }
    }
}
