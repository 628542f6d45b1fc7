/*
 * Once per enable, after player prefs load, shows or hides all child widgets and the collider: the
 * button is visible only from round id 6 onward, so round 5 hides it.
 */
using UnityEngine;

public class UICapsuleFloatingButton : MonoBehaviour
{
	UIWidget[] widgets;
	BoxCollider boxCollider;
	
	bool bNeedsRefresh;
	
	void Awake()
	{
		widgets = GetComponentsInChildren<UIWidget>();
		boxCollider = GetComponent<BoxCollider>();
	}
	void OnEnable()
	{
		bNeedsRefresh = true;
	}
	void Update()
	{
		if (bNeedsRefresh && GlobalVars.Instance.LoadedPlayerPrefs) {
			Refresh();
		}
	}
	private void Refresh()
	{
		bNeedsRefresh = false;
		var showCoinsButton = GlobalVars.Instance.RoundId >= 6;
		ShowButton(showCoinsButton);
	}
	void ShowButton(bool val)
	{
		for (int i = 0; i < widgets.Length; i++)
			widgets [i].enabled = val;

		boxCollider.enabled = val;
	}
}
