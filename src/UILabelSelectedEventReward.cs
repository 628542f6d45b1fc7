/*
 * Shows the win reward in coins, formatted by GlobalVars, refreshed on enable and on OnChanged.
 */
using UnityEngine;

public class UILabelSelectedEventReward : MonoBehaviour
{
    #region MEMBER VARIABLES

    UILabel label;
    #endregion //MEMBER VARIABLES

    void Awake()
    {
        label = GetComponent<UILabel>();
    }

    void OnEnable()
    {
        Refresh();
    }

    public void OnChanged()
    {
        Refresh();
    }

    void Refresh()
    {
		if (label && GlobalVars.Instance)
		{
			// The product is truncated toward zero: a bonus of 101 with a multiplier of 1.5 gives
			// 151.
			int coins = (int)((int)Const.WinBonus * (float)GlobalVars.Instance.GetRewardCoinsMultiplier());
			label.text = GlobalVars.Instance.GetFormattedNumber(coins);
		}
    }
}
