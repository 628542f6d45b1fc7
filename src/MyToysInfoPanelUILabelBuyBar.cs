/*
 * Writes the selected champion's buy progress as player currency over price, in coins when a coin
 * price exists, otherwise in diamonds.
 */
using UnityEngine;

public class MyToysInfoPanelUILabelBuyBar : MonoBehaviour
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
		
		string countText = string.Empty;
		
		if(priceCoins > 0)
		{
			price = priceCoins;
			playerCurrency = GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins);
			
			countText = "$";
		}
		else
		{
			price = priceDiamonds;
			playerCurrency = GlobalVars.Instance.GetCurrency(Const.CurrencyType.Diamonds);
		}
		
		int remainingToBuy = price - playerCurrency;
		if(remainingToBuy < 0)
			remainingToBuy = 0;
		
		if(GlobalVars.Instance.GetTBIsPurchased(champion))
			remainingToBuy = 0;
		
		// Coins put "$" before both formatted numbers, as in $ + 3200 + / + $ + 5000; diamonds
		// have no prefix, and the player's total is shown as is, even above the price.
		label.text = countText + GlobalVars.Instance.GetFormattedNumber(playerCurrency) + "/" + countText + GlobalVars.Instance.GetFormattedNumber(price);
	}
}
