/*
 * Lays out the get-more-battery buttons in a UIGrid. The enlarge button is hidden when
 * Const.EnergyMaxBars is 10. The watch-ad button follows AdMgr's cached-ad state, and adIsCached
 * remembers that state so only changes toggle the button.
 */
using UnityEngine;

public class GetMoreBatteryButtons : MonoBehaviour {

	public GameObject enlargeToyBatteryBtnGO;
	public GameObject watchAdRefillBtnGO;

	private bool adIsCached = false;
	private UIGrid grid;

	void Awake()
	{
		grid = GetComponent<UIGrid>();
		// The ad button starts hidden and appears once an ad is reported cached.
		watchAdRefillBtnGO.SetActive(false);
		grid.Reposition();
	}
	
	void Update () {
		bool repositionGrid = false;

		// Enlarge Battery button logic
		if((int)Const.EnergyMaxBars == 10)
		{
			// Both branches of this check set repositionGrid, so grid.Reposition runs every frame.
			enlargeToyBatteryBtnGO.SetActive(false);
			repositionGrid = true;
		}
		else
		{
			enlargeToyBatteryBtnGO.SetActive(true);
			repositionGrid = true;
		}
		
		// Watch Ad button logic
		if(!adIsCached && AdMgr.IsVideoAdCached())
		{
			adIsCached = true;
			watchAdRefillBtnGO.SetActive(true);
			repositionGrid = true;
		}
		else if(adIsCached && !AdMgr.IsVideoAdCached())
		{
			adIsCached = false;
			watchAdRefillBtnGO.SetActive(false);
			repositionGrid = true;
		}
		
		// Reposition grid only if we made changes
		if(repositionGrid)
			grid.Reposition();
	}
}
