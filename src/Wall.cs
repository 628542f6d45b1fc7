/*
 * Drives a wall's Animator. Break and Swiggle set bools, and LateUpdate clears both after the
 * frame. The state queries compare layer-0 state hashes from WallHashIDs.
 */
using UnityEngine;

[RequireComponent (typeof (WallHashIDs))]
public class Wall : MonoBehaviour
{
    #region vars

    private Animator animator;
    private WallHashIDs hash;

    #endregion

    #region main loop

    void Awake()
    {
        animator = GetComponent<Animator>();
        hash = GetComponent<WallHashIDs>();
    }

    public void ResetVars()
    {
        // Play jumps straight to idle. swiggleBool is not cleared here, but LateUpdate clears it
        // anyway.
        animator.Play(hash.idleState);
        animator.SetBool(hash.breakBool, false);
    }

    public void Break()
    {
        // Set from a trigger callback, the bool is seen by the Animator in that frame before
        // LateUpdate clears it.
        animator.SetBool(hash.breakBool, true);
    }

    public void Swiggle()
    {
        animator.SetBool(hash.swiggleBool, true);
    }

    void LateUpdate()
    {
        // Break and Swiggle are one-frame pulses, cleared after each frame.
        animator.SetBool(hash.breakBool, false);
        animator.SetBool(hash.swiggleBool, false);
    }

    public bool IsIdle()
    {
        return IsPlayingAnimation(hash.idleState);
    }

    public bool IsBreaking()
    {
        return IsPlayingAnimation(hash.breakState);
    }

    public bool IsSwiggling()
    {
        return IsPlayingAnimation(hash.swiggleState);
    }

    private bool IsPlayingAnimation(int state)
    {
        // Compares the full-path hash of the current state on layer 0.
        if (animator.GetCurrentAnimatorStateInfo(0).nameHash == state)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion
}
