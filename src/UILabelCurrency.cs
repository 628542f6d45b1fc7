/*
 * Shows one currency amount in a label; once player prefs are loaded, it steps the shown number
 * toward the real balance each frame instead of jumping.
 */
using UnityEngine;

public class UILabelCurrency : MonoBehaviour {

	public Const.CurrencyType currencyType;
	
	private UILabel label;
	private int currentValue = -1;

	[SerializeField]
	private float timeToUpdate = 3f;

	private void Awake()
	{
		label = gameObject.GetComponent<UILabel>();
	}
	
	private void Start()
	{
		currentValue = GlobalVars.Instance.GetCurrency(currencyType);
		UpdateLabel(currentValue);
	}

	private void Update()
	{
		if (GlobalVars.Instance && GlobalVars.Instance.LoadedPlayerPrefs)
		{
			Refresh();
		}
	}

    private void Refresh()
    {
		//update label based in the difference between current score and the real score
		int newValue = GlobalVars.Instance.GetCurrency(currencyType);

		if (currentValue != newValue)
		{
			int diff = (newValue - currentValue);
			// Each call moves a third of the remaining gap with the default timeToUpdate of 3, and
			// at least 1: from 0 to 100 it steps 33, then 22, then 15, and near the end a gap of 2
			// gives a step of 1.
			int diffPerSecond = (int)(diff / timeToUpdate);

			if (Mathf.Abs(diffPerSecond) < 1)
			{
				if (diff > 0)
					diffPerSecond = 1;
				else
					diffPerSecond = -1;
			}

			int tmpValue = currentValue + diffPerSecond;

			if (Mathf.Abs(diff) < Mathf.Abs(diffPerSecond))
			{
				tmpValue = newValue;
			}

			UpdateLabel(tmpValue);
		}
    }

	private void UpdateLabel(int newValue)
	{
		currentValue = newValue;
		label.text = GlobalVars.Instance.GetFormattedNumber(currentValue);
	}

}
