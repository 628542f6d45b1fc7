/*
 * Each time the panel is enabled, shows the coins element if the selected champion has a coin
 * price, else the diamonds element.
 */
using UnityEngine;

public class MyToysInfoPanel : MonoBehaviour
{
	public UISprite bgSprite;
	
	public GameObject remainingCoinsGO;
	public GameObject remainingDiamondsGO;
	
	void OnEnable()
	{
		int priceCoins = GlobalVars.Instance.GetTBDataByChampion(MyToysController.Instance.SelectedChampion).priceCoins;
		
		remainingCoinsGO.SetActive(priceCoins > 0);
		remainingDiamondsGO.SetActive(priceCoins == 0);
	}
}
