/*
 * Sets the refill button's label once per enable, after the saved data loads. A full battery
 * disables the button and shows the full text; otherwise the button shows the refill text with
 * Const.FillEnergyPrice.
 */
using UnityEngine;

public class FillEnergyPayedLabel : MonoBehaviour
{
	private UILabel label;
	private UIButton button;
	public GameObject currencyIcon;
	
	private bool bNeedsRefresh;
	
	void Awake()
	{
		label = GetComponent<UILabel>();
		// Expects a UIButton on the label's parent.
		button = label.transform.parent.GetComponent<UIButton>();
	}
	
	void OnEnable()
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
	
	private void Refresh()
	{
		bNeedsRefresh = false;
		
		bool enabled;
		if(GlobalVars.Instance.EnergyBarsCount == (int)Const.EnergyMaxBars)
		{
			enabled = false;
			label.text = LocalizationMgr.Instance.GetTextValue("Button.BatteryIsFull");
		}
		else
		{
			enabled = true;
			label.text = LocalizationMgr.Instance.GetTextValue("Button.Refill") + " " + Const.FillEnergyPrice;
		}

		// The currency icon follows the button only when the enabled state changes, so the two
		// must start in step.
		if(button.isEnabled != enabled)
		{
			button.isEnabled = enabled;
			currencyIcon.SetActive(enabled);
		}
	}
}
