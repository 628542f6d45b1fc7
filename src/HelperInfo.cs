/*
 * Attaches an upgrade part to a bone transform with a positional offset.
 */
using UnityEngine;

[System.Serializable]
public struct HelperInfo
{
    public Const.UpgradePart upgradePart;
    public Transform bone;
    public Vector3 boneOffset;
}
