/*
 * Converts Animator state and parameter names to integer hashes once in Awake, so the animation
 * scripts pass ints instead of strings.
 */
using UnityEngine;

public class EnergyBarHashIDs : MonoBehaviour {
	
	public int idleState;
	public int fallDownState;
	public int resetState;
	
	public int barFallDownBool;
	public int barResetBool;
	
	void Awake () 
	{
		idleState       = Animator.StringToHash("Base Layer.bar_idle");
		fallDownState   = Animator.StringToHash("Base Layer.bar_fall_down");
		resetState      = Animator.StringToHash("Base Layer.bar_reset");
		
		barFallDownBool 	= Animator.StringToHash("BarFallDown");
		barResetBool		= Animator.StringToHash("BarReset");
	}
}
