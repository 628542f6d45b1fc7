/*
 * Computes Animator hashes once in Awake. State hashes use the "Base Layer." path, to match
 * nameHash; parameter hashes use plain names. Runner reads these values, so they stay zero until
 * this Awake has run.
 */
using UnityEngine;

public class RunnerHashIDs : MonoBehaviour
{
	public int deathState;
	public int idleState;
    public int runState;

	public int attackBool;
	public int deathBool;
    public int runBool;

	void Awake () 
	{
		// Full-path hashes, compared against the current state's nameHash in Runner.
		deathState 	= Animator.StringToHash("Base Layer.Death");
		idleState 	= Animator.StringToHash("Base Layer.Idle");
        runState    = Animator.StringToHash("Base Layer.Run");

		deathBool  	= Animator.StringToHash("Death");
        attackBool  = Animator.StringToHash("Attack");
		runBool		= Animator.StringToHash("Run");
	}
}
