/*
 * Sets a progress bar to the share of the selected champion's price the player already holds, in
 * coins or, when the coin price is zero, in diamonds.
 */
using UnityEngine;

public class MyToysInfoPanelUIProgressBarBuy : MonoBehaviour
{
	UIProgressBar progressBar;
	bool bNeedsRefresh = false;
	
	void Awake()
	{
		progressBar = GetComponent<UIProgressBar>();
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
		if(priceCoins > 0)
		{
			price = priceCoins;
			playerCurrency = GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins);
		}
		else
		{
			price = priceDiamonds;
			playerCurrency = GlobalVars.Instance.GetCurrency(Const.CurrencyType.Diamonds);
		}
		
		int remainingToBuy = price - playerCurrency;
		if(remainingToBuy < 0)
			remainingToBuy = 0;
		
		// An owned champion shows a full bar, since currency is set equal to the price.
		if(GlobalVars.Instance.GetTBIsPurchased(champion))
			playerCurrency = price;
		
		// Float division: 3200 of 5000 coins gives 0.64.
		progressBar.value = (float)playerCurrency / (float)price;
	}
}
