/*
 * Computes the wall's Animator hashes once in Awake. State names carry the "Base Layer." path to
 * match nameHash, while parameter names are plain. Wall reads these values, so they stay zero
 * until this Awake has run.
 */
using UnityEngine;

public class WallHashIDs : MonoBehaviour
{
    public int idleState;
    public int breakState;
    public int swiggleState;

    public int breakBool;
    public int swiggleBool;

    void Awake()
    {
        // The same path string as Runner's idle state, so both share one hash value.
        idleState = Animator.StringToHash("Base Layer.Idle");
        breakState = Animator.StringToHash("Base Layer.Break");
        swiggleState = Animator.StringToHash("Base Layer.Swiggle");

        breakBool = Animator.StringToHash("Break");
        swiggleBool = Animator.StringToHash("Swiggle");
    }
}
