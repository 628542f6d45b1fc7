/*
 * Pairs a dialog card type with the texture shown for it.
 */
using UnityEngine;

[System.Serializable]
public struct DialogCardData
{
    public Texture2D cardTexture;
    public Const.DialogCardType dialogCardType;
}
