/*
 * At Awake, shows "Version: " followed by CurrentBundleVersion.version on the UILabel attached to
 * the same object.
 */
using System;
using UnityEngine;

public class UILabelVersion : MonoBehaviour
{
    #region Members
    private UILabel label;
    
    #endregion
    #region Methods
    private void Awake()
    {
        label = GetComponent<UILabel>();
        label.text  = "Version: " + CurrentBundleVersion.version;
    }
    #endregion
}
