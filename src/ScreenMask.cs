using UnityEngine;
using static Const;

// places this component in an object to mask it based 
//on given screen type (see ScreenMgr)
public class ScreenMask : MonoBehaviour 
{
    /// <summary>
    /// Screen type for which this object is masked.
    /// </summary>
    public ScreenType screenTypeMask;
}
