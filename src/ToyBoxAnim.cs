/*
 * Triggers the swing animation through an Animator bool that is set on demand and cleared late in
 * every frame.
 */
using UnityEngine;

[RequireComponent (typeof (ToyBoxAnimHashIDs))]
public class ToyBoxAnim : MonoBehaviour {

	Animator animator;
	ToyBoxAnimHashIDs hash;

	void Awake () {
		animator = gameObject.GetComponent<Animator>();
		hash = gameObject.GetComponent<ToyBoxAnimHashIDs>();
	}

	public void PlaySwing () {
		animator.SetBool(hash.swingBool, true);
	}

	/// <summary>
	/// Clearing every frame makes PlaySwing a one-frame pulse rather than a bool that stays true.
	/// </summary>
	void LateUpdate () {
		animator.SetBool(hash.swingBool, false);
	}
}
