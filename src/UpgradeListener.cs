/*
 * Handles upgrade-screen UI events. Part handlers log an analytics event and have
 * UpgradeController select the part and show its button. OnBuyUpgrade prices the selected
 * UpgradeData, checks and debits the balance, and plays effects. It then buys the part, or
 * delivers it now for a diamond fee if it is waiting for delivery, and refreshes the popup and
 * banner.
 */
using UnityEngine;
using Flurry;
using CodeStage.AntiCheat.ObscuredTypes;
using SmartLocalization;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class UpgradeListener : MonoBehaviour
{
	private static UpgradeListener _instance;
	public static UpgradeListener Instance { get { return _instance; } }

	float lastSwitchTime;

	[SerializeField] private StageListener stageListener;

	public Object fxPartPrefab;
	public Object fxFloorPrefab;
	public Object fxBodyPrefab;


	void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// These parameterless wrappers each forward one fixed part to OnSelectPart.
	/// </summary>
	public void OnSelectHead()
	{	OnSelectPart(Const.UpgradePart.Helmet);}

	public void OnSelectTorso()
	{	OnSelectPart(Const.UpgradePart.Torso);	}

	public void OnSelectLeftArm()
	{	OnSelectPart(Const.UpgradePart.LeftArm);	}

	public void OnSelectRightArm()
	{	OnSelectPart(Const.UpgradePart.RightArm);	}

	public void OnSelectLeftLeg()
	{	OnSelectPart(Const.UpgradePart.LeftLeg);	}

	public void OnSelectRightLeg()
	{	OnSelectPart(Const.UpgradePart.RightLeg);	}

	public void OnSelectPart(Const.UpgradePart upgradePart)
	{
		string eventName = "UPGRADE-OnSelectUpgradePart";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("SelectedPart", upgradePart.ToString());
		FlurryAnalytics.Instance().LogEvent(eventName, eventParams);
		// Selection runs first so the part is stored before the popup opens. ShowButton then hides
		// every button except this part's.
		UpgradeController.Instance.SetSelected(upgradePart);
		UpgradeController.Instance.ShowButton(upgradePart);
	}

	public void OnUnselectUpgradePart()
	{
		UpgradeController.Instance.UnselectAll();
		FlurryAnalytics.Instance().LogEvent("UPGRADE-OnUnselectUpgradePart");
	}

	public void OnReskinFx()
	{
		Transform damageTextBone = AvatarSwitcherStage.Instance.Player.GetComponent<Fighter>().DamageTextBone;
		GameObject partFx = Object.Instantiate(fxPartPrefab) as GameObject;
		partFx.transform.parent = damageTextBone;
		partFx.transform.localPosition = Vector3.zero;
		// A random point in the unit sphere, scaled by a random 0 to 360, serves as Euler angles
		// for a random spin.
		partFx.transform.rotation = Quaternion.Euler(Random.insideUnitSphere*Random.Range(0f, 360f));

		Instantiate(fxBodyPrefab, damageTextBone.position, Quaternion.identity);
		Instantiate(fxFloorPrefab, AvatarSwitcherStage.Instance.Player.transform.position, Quaternion.identity);

	}

	void OnUpgradeFx(UpgradeData uData)
	{
		// The part effect is parented to the purchased part's bone, so it follows that bone.
		Transform upgradeBone = AvatarSwitcherStage.Instance.Player.GetComponent<AvatarUpgrade>().helperInfos.Find(i => i.upgradePart == uData.upgradePart).bone;
		GameObject partFx = Object.Instantiate(fxPartPrefab) as GameObject;
		partFx.transform.parent = upgradeBone;
		partFx.transform.localPosition = Vector3.zero;
		partFx.transform.rotation = Quaternion.Euler(Random.insideUnitSphere*Random.Range(0f, 360f));

		Instantiate(fxBodyPrefab, upgradeBone.position, Quaternion.identity);
		Instantiate(fxFloorPrefab, AvatarSwitcherStage.Instance.Player.transform.position, Quaternion.identity);
	}

	public void OnBuyUpgrade()
	{
		UpgradeData selectedUpgradeData = GlobalVars.Instance.GetSelectedUpgradeData(false);

		if(selectedUpgradeData != null)
		{
			bool bDelivery = GlobalVars.Instance.IsUpgradePartWaitingForDelivery(selectedUpgradeData);
			int coinsPrice = selectedUpgradeData.priceCoins;
			int diamondsPrice = selectedUpgradeData.priceDiamonds;

			// During delivery, the stored prices are ignored: coins become zero and a fixed
			// diamond fee applies.
			if(bDelivery)
			{
				coinsPrice = 0;
				diamondsPrice = (int)Const.UPDeliveryDiamondsPrice;
			}

			// Coins take precedence. A part priced at 100 coins and 5 diamonds charges only the
			// 100 coins. If both prices are 0, nothing is debited and no effect plays, but the
			// purchase below still runs.
			if(coinsPrice > 0)
			{
				ObscuredInt playerCoins = (ObscuredInt)GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins);
				if(playerCoins < coinsPrice)
				{
					EnergyBannerListener.Instance.OnNotEnoughCoins();
					// Returning early skips the purchase and the refresh when funds are short.
					return;
				}

				GlobalVars.Instance.DebitBalance(Const.CurrencyType.Coins, coinsPrice);
				OnUpgradeFx(selectedUpgradeData);
			}
			else if(diamondsPrice > 0)
			{
				ObscuredInt playerDiamonds = (ObscuredInt)GlobalVars.Instance.GetCurrency(Const.CurrencyType.Diamonds);
				if(playerDiamonds < diamondsPrice)
				{
					EnergyBannerListener.Instance.OnNotEnoughDiamonds();
					return;
				}
				GlobalVars.Instance.DebitBalance(Const.CurrencyType.Diamonds, diamondsPrice);
				OnUpgradeFx(selectedUpgradeData);
			}

			if(!bDelivery)
			{
				GlobalVars.Instance.BuyUpgradePart(selectedUpgradeData);

				string eventName = "UPGRADE-OnBuyUpgrade";
				Dictionary<string, string> eventParams = new Dictionary<string, string>();
				// The event key is the champion's name, and the value is the upgrade GameObject's
				// name.
				eventParams.Add(selectedUpgradeData.champion.ToString(), selectedUpgradeData.name);
				eventParams.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
				FlurryAnalytics.Instance().LogEvent(eventName, eventParams);
			}
			else
			{
				GlobalVars.Instance.DeliverNowAndEquipUP(selectedUpgradeData);

				string eventName = "UPGRADE-OnDeliverUpgrade";
				Dictionary<string, string> eventParams = new Dictionary<string, string>();
				eventParams.Add(selectedUpgradeData.champion.ToString(), selectedUpgradeData.name);
				eventParams.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
				FlurryAnalytics.Instance().LogEvent(eventName, eventParams);
			}
			// Both the buy path and the delivery path refresh the popup and banner afterwards.
			UpgradeController.Instance.UIUpgradePopup.OnChanged();
			EnergyBannerListener.Instance.OnCharacterChanged();
		}
	}
}
