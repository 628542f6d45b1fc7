using UnityEngine;

// capsule machine hash ids class
public class CapsuleMachineHashIDs : MonoBehaviour 
{
	#region variables
	public int idleState;			// Idle state 

	public int spinState;			// Vending spin state

	// The second spin state
	public int spin2State;			//vending spin 2 state

	//spin bool
	public int spinBool;			//vending spin bool
	#endregion

	#region script lifecycle
	//awake
	void Awake()
	{
	    // These full-path hashes must match the Animator's layer and state names, and BSpin must
	    // match its parameter name. A rename in the controller breaks Play and SetBool without an
	    // error.
	    idleState = Animator.StringToHash("Base Layer.Idle");
		spinState = Animator.StringToHash("Base Layer.Spin");
		spin2State = Animator.StringToHash("Base Layer.Spin2");
		spinBool = Animator.StringToHash("BSpin");
	}
	#endregion
} 
