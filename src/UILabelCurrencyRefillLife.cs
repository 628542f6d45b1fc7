/*
 * Shows the formatted coin cost of a life-bar refill, refreshing after player prefs load and
 * whenever GlobalVars.RoundId changes.
 */
using UnityEngine;

public class UILabelCurrencyRefillLife : MonoBehaviour
{
    #region MEMBER VARIABLES

    UILabel label;
    bool bNeedsRefresh;
	/// <summary>
	/// Starts at -1, so the first Update registers a change for any RoundId other than -1.
	/// </summary>
	int lastRoundId = -1;
    #endregion //MEMBER VARIABLES

    void Awake()
    {
        label = GetComponent<UILabel>();
        bNeedsRefresh = true;
    }

    void Update()
    {
		if (lastRoundId != GlobalVars.Instance.RoundId)
		{
			lastRoundId = GlobalVars.Instance.RoundId;
			bNeedsRefresh = true;
		}

        if (bNeedsRefresh && GlobalVars.Instance.LoadedPlayerPrefs)
            Refresh();
    }

    void Refresh()
    {
        bNeedsRefresh = false;

		int coinCost = GlobalVars.Instance ? GlobalVars.Instance.GetRefillLifeBarCost(Const.CurrencyType.Coins) : Const.RefillLifeBarCostCoins;
		int diamondCost = 0;

		// When the coin cost is zero or negative, the label keeps its previous text.
		if (coinCost > 0)
        {
            label.text = GlobalVars.Instance.GetFormattedNumber(coinCost);
        }
		else if (diamondCost > 0)
        {
            label.text = GlobalVars.Instance.GetFormattedNumber(diamondCost);
        }
    }
}
