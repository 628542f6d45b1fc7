/*
 * Links a HUD floating-text type to the prefab that shows it.
 */
using UnityEngine;

[System.Serializable]
public struct FloatingTextInfo
{
    public Const.HudFloatingTextType floatingTextType;
    public Object floatingTextPrefab;
}
