/*
 * Stores the animator hash of the base layer's Idle state in Awake.
 */
using UnityEngine;

public class UICapsuleHashIDs : MonoBehaviour
{
	public int idleState;
	
	void Awake()
	{
		// hash state ID
		idleState = Animator.StringToHash("Base Layer.Idle");
	}
}
