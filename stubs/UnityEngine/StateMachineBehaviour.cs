// Stand-in for Unity's StateMachineBehaviour (UnityEngine): the base of scripts on animator states.
namespace UnityEngine
{
	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}
}
