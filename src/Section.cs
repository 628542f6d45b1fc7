/*
 * Marks a level piece that moves through Shifter, and finds its child Pivot, where StageSwapper
 * attaches the next section.
 */
using UnityEngine;

[RequireComponent (typeof (Shifter))]
public class Section : MonoBehaviour
{
    #region vars
    
    public Pivot pivot;

    #endregion

    #region main loop

    void Awake()
    {
        // Takes the first Pivot found on this object or its children; the field is null if there
        // is none.
        pivot = GetComponentInChildren<Pivot>();
    }

    #endregion
}
