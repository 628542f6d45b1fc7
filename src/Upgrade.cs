using UnityEngine;

/// <summary>
/// One stat bonus of an upgrade level: amount is a fraction of the toy's initial stat, so 0.1
/// adds a tenth and a negative amount lowers it.
/// </summary>
[System.Serializable]
public struct Upgrade
{
	public Const.AvatarStatType statType;
	public float amount;
}
