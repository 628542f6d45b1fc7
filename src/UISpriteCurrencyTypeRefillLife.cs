/*
 * Picks the coin icon for the life-bar refill cost, refreshing after player prefs load and
 * whenever GlobalVars.RoundId changes.
 */
using UnityEngine;

public class UISpriteCurrencyTypeRefillLife : MonoBehaviour
{
    #region MEMBER VARIABLES

    UISprite sprite;
    [SerializeField]
    string coinSpriteName;
    [SerializeField]
    string diamondSpriteName;
    bool bNeedsRefresh;
	int lastRoundId = -1;
    #endregion //MEMBER VARIABLES

    void Awake()
    {
        sprite = GetComponent<UISprite>();
		// This first refresh runs in Awake without waiting for loaded prefs; the -1 start of
		// lastRoundId then makes Update refresh again once prefs are loaded.
		Refresh();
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

		// A cost of zero or less leaves the current sprite name in place.
		if (coinCost > 0)
        {
            sprite.spriteName = coinSpriteName;
        }
		else if (diamondCost > 0)
        {
            sprite.spriteName = diamondSpriteName;
        }
    }
}
