/*
 * Hashes the label's Animator state and parameter names once on Awake.
 */
using UnityEngine;

public class EnergyLabelHashIDs : MonoBehaviour {
	
	public int idleState;
	public int shiftRightState;

	public int labelShiftRightBool;
	
	void Awake () 
	{
		idleState       		= Animator.StringToHash("Base Layer.label_idle");
		shiftRightState   		= Animator.StringToHash("Base Layer.label_shift_right");
		
		labelShiftRightBool 	= Animator.StringToHash("LabelShiftRight");
	}
}
