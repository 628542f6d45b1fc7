using UnityEngine;

/// <summary>
/// Icon tint of one champion; SpecialAttackFiller.Colors holds one per Const.Champion, in enum order.
/// </summary>
[System.Serializable]
public struct SpecialAttackColors
{
	public Color color;
}
