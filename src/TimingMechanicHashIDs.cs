/*
 * Hashes the animator state paths and bool parameter names once in Awake. Other components then
 * compare and set animator values by integer instead of by string.
 */
using UnityEngine;

public class TimingMechanicHashIDs : MonoBehaviour
{
	public int hiddenState;
	public int idleState;
	public int slideInState;
	public int slideOutState;
    public int slideInBool;
    public int slideOutBool;
	
	void Awake()
	{
		hiddenState = Animator.StringToHash("Base Layer.Hidden");
		idleState = Animator.StringToHash("Base Layer.Idle");
		slideInState = Animator.StringToHash("Base Layer.SlideIn");
		slideOutState = Animator.StringToHash("Base Layer.SlideOut");
		slideInBool = Animator.StringToHash("SlideInBool");
        slideOutBool = Animator.StringToHash("SlideOutBool");
	}
}
