/*
 * Precomputes Animator hash IDs for the swing state and the swing parameter in Awake.
 */
using UnityEngine;

public class ToyBoxAnimHashIDs : MonoBehaviour {

	//non bools
	public int swingState;

	//bools
	public int swingBool;

	void Awake () {
		swingState = Animator.StringToHash("Base Layer.Swing");
		swingBool = Animator.StringToHash("Swing");
	}
}
