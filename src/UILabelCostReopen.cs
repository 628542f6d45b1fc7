/*
 * Writes UIWeAreOpenClosed's reopen diamond cost into the label once, on the first frame after
 * player prefs are loaded.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UILabelCostReopen : MonoBehaviour
{
    private UILabel label;
    private bool bNeedsRefresh;
    void Awake()
    {
        label = GetComponent<UILabel>();
        bNeedsRefresh = true;
    }
    void Update()
    {
        if (bNeedsRefresh && GlobalVars.Instance.LoadedPlayerPrefs) {
            bNeedsRefresh = false;
            label.text = UIWeAreOpenClosed.Instance.reopenDiamondCost + "";
        }
    }
}
