/*
 * Holds a toy box's inspector-set textures, unlock tier, purchase and delivery prices, champion
 * and family, localization keys, starting stats and attack damage divisors, plus the UpgradeStat
 * pair type those stats use.
 */
using UnityEngine;

public class ToyBoxData : MonoBehaviour {

	/// <summary>
	/// Seeds one stat per enum value, cast from the loop index, each starting at 20; Unity's
	/// serialization overwrites this with saved values, so it only shapes new components.
	/// </summary>
	private ToyBoxData () {
		initialStats = new UpgradeStat[ GlobalVars.NumAvatarStatTypes ];
		for (int i=0; i<GlobalVars.NumAvatarStatTypes; i++) {
			initialStats[i] = new UpgradeStat( (Const.AvatarStatType)i, 20 );
		}
	}

	public Texture cardTexture;
	public Texture faceTexture;

	public int tierToUnlock;

	public int priceCoins;
	public int priceDiamonds;

	public int deliveryTimeSecs = 6000;
	public int deliveryPriceCoins;
	public int deliveryPriceDiamonds = 2;

	public Const.ToyFamily toyFamily;
	public Const.Champion champion;

	public string WeaponAbilityKey;
	public string SpecialAttackKey;
	
	public string ShortDescriptionKey;

	public UpgradeStat[] initialStats;

	public int[] specialAttackDamageDivisor;
	public int[] perfectAttackDamageDivisor;
	public int[] comboAttackDamageDivisor;
}

[System.Serializable]
public struct UpgradeStat {
	public Const.AvatarStatType statType;
	public int amount;

	public UpgradeStat (Const.AvatarStatType _statType, int _amount) {
		statType = _statType;
		amount = _amount;
	}
}
