/*
 * Describes one buyable part: its prices, champion and visuals. Each instance waits in Update
 * until GlobalVars exists, adds itself to UpgradesList once, then deactivates its GameObject,
 * which also stops its Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeData : MonoBehaviour 
{

	public Const.UpgradePart	upgradePart;
	public Texture				texture;
	public Vector3				textureScale = Vector3.one;
	public string				upgradeName;

	public int					priceCoins;
	public int					priceDiamonds;

	public Const.ToyFamily		toyFamily;
	public Const.Champion		champion;
	public int					levelId = 1;

	public List<Upgrade> upgrades = new List<Upgrade>();

	bool bNeedsRegister;
	void Awake()
	{
		bNeedsRegister = true;
	}

	void Update()
	{
		// A UnityEngine.Object converts to false when it is null or destroyed, so this waits for a
		// live GlobalVars.
		if(bNeedsRegister && GlobalVars.Instance)
		{
			Register();
		}
	}

	void Register()
	{
		bNeedsRegister = false;
		GlobalVars.Instance.UpgradesList.Add(this);
		this.gameObject.SetActive(false);
	}
}
