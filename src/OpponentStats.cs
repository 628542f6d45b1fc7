/*
 * Waits until GlobalVars reports that player prefs are loaded, then deactivates its own GameObject
 * once.
 */
using UnityEngine;

public class OpponentStats : MonoBehaviour 
{
	public float id;

	public UpgradeStat[] stats;

	public Opponent[] opponent;

	bool bNeedsRefresh;
	void Awake()
	{
		bNeedsRefresh = true;
	}

	void Update()
	{
		if(bNeedsRefresh && GlobalVars.Instance.LoadedPlayerPrefs)
		{
			Refresh();
		}
	}

	void Refresh()
	{
		bNeedsRefresh = false;
		this.gameObject.SetActive(false);
	}
}
