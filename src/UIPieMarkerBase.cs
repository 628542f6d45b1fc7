/*
 * Shared marker state: an active flag set by the timing mechanic, and a flag that subclasses use
 * to snap to the tapped value after stopping.
 */
using UnityEngine;

public class UIPieMarkerBase : MonoBehaviour
{
    protected PieDrawerBase pieDrawer;

    protected float _timer;

    protected bool bOverrideMarker;
    protected bool bActive;

    public bool IsActive
    {
        get
        {
            return bActive;
        }
        set
        {
            bActive = value;
        }
    }

    public virtual void SetAtRandom()
	{
        bOverrideMarker = false;
	}
}
