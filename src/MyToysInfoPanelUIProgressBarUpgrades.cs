/*
 * Sets a progress bar to how far the selected champion's PR has climbed from its initial value
 * toward the maximum.
 */
using UnityEngine;

public class MyToysInfoPanelUIProgressBarUpgrades : MonoBehaviour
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
		
		int maxChampionPR = GlobalVars.Instance.GetChampionMaxPR(champion);
		int playerChampionPR = GlobalVars.Instance.GetChampionPR(champion);
		float initialChampionPR = GlobalVars.Instance.GetInitialPR(champion);
		
		// initialChampionPR is a float, so the division is too: initial 20, current 60 and max 100
		// give 40/80 = 0.5.
		progressBar.value = (playerChampionPR - initialChampionPR) / (maxChampionPR - initialChampionPR);
	}
}
