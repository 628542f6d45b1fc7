/*
 * One weighted random-capsule item: its chance, type, sprite name and texture.
 */
using UnityEngine;

[System.Serializable]
public struct ChanceInfo
{
    public float itemChance;
    public Const.CapsuleRandomItemType itemType;
    public string spriteName;
    public Texture texture;
}
