/*
 * Shows the selected champion's PR as current over maximum, such as 60/100, recomputed once per
 * enable after prefs load.
 */
using UnityEngine;

public class MyToysInfoPanelUILabelUpgradesBar : MonoBehaviour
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
		
		label.text = playerChampionPR + "/" + maxChampionPR;
	}
}
