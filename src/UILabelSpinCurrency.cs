/*
 * Each frame, shows the coin cost of the next spin, indexing costCoins by the machine's current
 * spin count.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UILabelSpinCurrency : MonoBehaviour
{
	private UILabel label;
	
	void Awake()
	{
		label = GetComponent<UILabel>();
	}
	void Update()
	{
		ObscuredInt cost = CapsuleController.Instance.costCoins[CapsuleMachine.Instance.NumSpins];
		label.text = GlobalVars.Instance.GetFormattedNumber(cost);
        
	}
}
