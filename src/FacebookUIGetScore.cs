/*
 * Shows FacebookMgr's last score in this object's UILabel, formatted by GlobalVars, and rewrites
 * the text only when the score changes.
 */
using UnityEngine;


public class FacebookUIGetScore : MonoBehaviour
{
    private UILabel uiLabel;
    /// <summary>
    /// Starting at -1 forces the first write, unless the score itself is -1.
    /// </summary>
    int cachedScore = -1;

    private void OnEnable()
    {
        CheckData();
    }

    private void Update()
    {
        CheckData();
    }

    private void CheckData()
    {
        if (FacebookMgr.Instance != null && FacebookMgr.Instance.GetLastScore() != cachedScore)
        {
            cachedScore = FacebookMgr.Instance.GetLastScore();
            if (uiLabel == null)
            {
                uiLabel = GetComponent<UILabel>();
            }
            uiLabel.text = GlobalVars.Instance.GetFormattedNumber(cachedScore);
        }
    }
}
