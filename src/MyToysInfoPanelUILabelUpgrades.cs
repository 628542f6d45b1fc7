/*
 * Tells how many PR points the selected champion still needs to reach its maximum, refreshed once
 * per enable after prefs load.
 */
using UnityEngine;

public class MyToysInfoPanelUILabelUpgrades : MonoBehaviour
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
		
		int maxChampionPR = GlobalVars.Instance.GetChampionMaxPR(champion);
		int playerChampionPR = GlobalVars.Instance.GetChampionPR(champion);
		
		// A maximum of 100 and a current value of 60 give "40 points away".
		int remainingPR = maxChampionPR - playerChampionPR;
		label.text = "You are " + remainingPR + " points away from fully upgrading this toy";
	}
}
