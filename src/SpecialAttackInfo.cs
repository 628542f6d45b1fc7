using UnityEngine;

/// <summary>
/// One buyable special attack of a champion, as listed by SpecialAttackFiller. A class, so a failed
/// lookup can hand back null. Coins are charged when both prices are set.
/// </summary>
[System.Serializable]
public class SpecialAttackInfo
{
	public Const.Champion champion;
	public Const.SpecialType specialType;
	public Texture texture;
	public string titleKey;
	public string descKey;
	public int priceCoins;
	public int priceDiamonds;
}
