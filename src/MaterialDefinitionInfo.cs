using UnityEngine;

/// <summary>
/// The material of reskin id of a champion. A struct: a missing definition comes back as the
/// default, with no material.
/// </summary>
[System.Serializable]
public struct MaterialDefinitionInfo
{
	public Const.Champion champion;
	public int id;
	public Material mat;
}
