/*
 * Computes Animator hash ids for six state paths and two parameter names once in Awake, and
 * exposes them as public ints for other components to read.
 */
using UnityEngine;

public class CircularButtonHashIDs : MonoBehaviour {

	public int idleState;
	public int actionMoment0State;
	public int actionMoment1State;
	public int actionMoment2State;
	public int actionMoment3State;
	public int overrunState;

	public int actionMomentFloat;
	public int backToIdleBool;

	// Use this for initialization
	void Awake ()
	{
        // State ids hash the layer-qualified path, so they match full-path state hashes, not short
        // state names.
        idleState = Animator.StringToHash("Base Layer.Idle");
        actionMoment0State = Animator.StringToHash("Base Layer.ActionMoment0");
        actionMoment1State = Animator.StringToHash("Base Layer.ActionMoment1");
        actionMoment2State = Animator.StringToHash("Base Layer.ActionMoment2");
        actionMoment3State = Animator.StringToHash("Base Layer.ActionMoment3");
        overrunState = Animator.StringToHash("Base Layer.Overrun");

        // Parameter ids hash the bare parameter name, with no layer prefix.
        actionMomentFloat = Animator.StringToHash("ActionMomentFloat");
        backToIdleBool = Animator.StringToHash("BackToIdle");
	}

}
