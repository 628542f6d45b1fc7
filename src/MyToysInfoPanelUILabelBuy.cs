/*
 * Fills the buy hint label with how much currency the player still needs for the selected
 * champion, refreshing once per enable after player prefs load.
 */
using UnityEngine;

public class MyToysInfoPanelUILabelBuy : MonoBehaviour
{
	UILabel label;
	bool bNeedsRefresh = false;
	
	void Awake()
	{
		label = GetComponent<UILabel>();
	}
	
	void OnEnable()
	{
		bNeedsRefresh = true;
	}
	
	void Update()
	{
		if(bNeedsRefresh && GlobalVars.Instance.LoadedPlayerPrefs)
			Refresh();
	}
	
	void Refresh()
	{
		bNeedsRefresh = false;
		
		Const.Champion champion = MyToysController.Instance.SelectedChampion;
		
		int priceCoins = GlobalVars.Instance.GetTBDataByChampion(champion).priceCoins;
		int priceDiamonds = GlobalVars.Instance.GetTBDataByChampion(champion).priceDiamonds;
		
		int playerCurrency = 0;
		int price = 0;
		
		string buyText = string.Empty;
		string countText = string.Empty;
		
		// A coin price takes precedence and adds a "$" before the amount; otherwise the diamond
		// price is used without one.
		if(priceCoins > 0)
		{
			price = priceCoins;
			playerCurrency = GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins);
			
			buyText = LocalizationMgr.Instance.GetTextValue("Common.Coins");
			countText = "$";
		}
		else
		{
			price = priceDiamonds;
			playerCurrency = GlobalVars.Instance.GetCurrency(Const.CurrencyType.Diamonds);
			
			buyText = LocalizationMgr.Instance.GetTextValue("Common.Diamonds");
		}
		
		// Clamped at zero: a price of 5000 with 3200 coins reads 1800, with 6000 coins 0; an owned
		// champion always reads 0.
		int remainingToBuy = price - playerCurrency;
		if(remainingToBuy < 0)
			remainingToBuy = 0;
		
		if(GlobalVars.Instance.GetTBIsPurchased(champion))
			remainingToBuy = 0;
		
		
		label.text = "You are " + countText + GlobalVars.Instance.GetFormattedNumber(remainingToBuy) + " " + buyText + " away from buying this toy. Go Fight to earn " + buyText + "!";
	}
}
