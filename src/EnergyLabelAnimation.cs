/*
 * Sets the energy change text and pulses the Animator's shift-right bool, which LateUpdate clears
 * every frame. It can also hide or show the label.
 */
using UnityEngine;

[RequireComponent (typeof (EnergyLabelHashIDs))]
public class EnergyLabelAnimation : MonoBehaviour
{
	
	private UILabel _label;
	private EnergyLabelHashIDs hash;
	private Animator animator;
	
	void Awake()
	{
		animator = GetComponent<Animator>();
		hash = GetComponent<EnergyLabelHashIDs>();
		_label = GetComponent<UILabel>();
	}

	public void PlayShiftRightAnim(string txt){
		_label.text = txt;
		animator.SetBool(hash.labelShiftRightBool, true);
	}

	// Reset all callback helper booleans
	void LateUpdate()
	{
		animator.SetBool(hash.labelShiftRightBool, false);
	}
	
	public void HideLabel(){
		_label.enabled = false;
	}

	public void ShowLabel(){
		_label.enabled = true;
	}
}
