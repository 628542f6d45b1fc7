using UnityEngine;

// CapsuleSpinState
// This script sits on the capsule machine animator's Spin state

// when the spin animation is left, the machine shows the prize
public class CapsuleSpinState : StateMachineBehaviour
{
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (CapsuleMachine.Instance)
		{
			CapsuleMachine.Instance.OnSpinFinished();
		}
	}
}
