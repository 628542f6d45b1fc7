using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// CapsuleController
// This script controls the Capsule Machine ingame logic

// in-game CapsuleController class
public class CapsuleController : MonoBehaviour {

	#region variables
	// init-scene prefab object Visuals
	// exposed attributes in inspector
	// reference in editor

	// Capsule UIDisplay

	//reference to powerup specific background
	public UIWidget powerupWidgetBG;

	//reference to weAreOpenClosed GameObject
	public GameObject weAreOpenClosedGO;

	//reference to item container GameObject
	public GameObject itemContainerGO;

	//reference to capsuleUI GameObject
	public GameObject capsuleUIGO;

	//reference to capsule item label
	public UILabel capsuleItemLabel;

	//reference to capsule sub item label
	public UILabel capsuleSubtitleLabel;
	
	//reference to capsule sprite
	public UISprite capsuleItemUISprite;

	//reference to capsule texture
	public UITexture capsuleItemUITexture;

	//max item size
	public Vector2 maxItemSize;

	//randomize color for spawned particles
	public Color[] randomColors;

	//spawned particles that denote item prizes
	public Object[] particlePrefabs;

	//particle delay before spawn
	public float particleDelay = 0.2f;
	
	//list of chance info
	public List<ChanceInfo> chanceInfoList;

	//get reference to LoadFighter
	public LoadFighters loadFighters;

	//get reference to SpecialAttackFiller
	public SpecialAttackFiller powerupsFiller;

	// Capsule candidates

	//candidate reskins
	public List<ReskinInfo> candidateReskinsList = new List<ReskinInfo>();

	//candidate upgrades
	public List<UpgradeInfo> candidateUpgradesList = new List<UpgradeInfo>();

	//candidate powerups
	public List<PowerupInfo> candidatePowerupsList = new List<PowerupInfo>();

	//candidate props
	public List<PropInfo> candidatePropsList = new List<PropInfo>();

	//candidate life bars
	public List<LifeBarInfo> candidateLifeBarsList = new List<LifeBarInfo>();

	// Capsule Prizes
	
	//cost in coins per spin
	public ObscuredInt[] costCoins;

	//prize in Coins
	public ObscuredInt prizeCoins = 5000;
	
	//prize in Diamonds
	public ObscuredInt prizeDiamonds = 1;

	//prize in Energy
	public ObscuredInt prizeEnergy = 1;
	#endregion

	#region convenience functions
	//is showing the openclose popup?
	public bool IsShowingOpenClosePopup { get { return weAreOpenClosedGO.activeInHierarchy || weAreOpenClosedGO.activeSelf; } }

	//show the openclose popup
	public void ShowOpenClosedPopup()
	{
		weAreOpenClosedGO.SetActive(true);
	}
	#endregion

	#region singleton class: CapsuleController
	//the instance
	private static CapsuleController _instance;

	//get instance
	public static CapsuleController Instance { get { return _instance;} }

	//awake
	void Awake() { _instance = this; }
	#endregion

	#region script lifecycle
	void OnEnable () 
	{
		//check if we should show capsule tutorial
		if (!GlobalVars.Instance.GetShownTextBox(Const.TextBoxType.CapsuleMachine) && !IsShowingOpenClosePopup && !GlobalVars.Instance.CapsuleMachineLocked)
			TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.CapsuleMachine);

		//show the openClose popup
		ShowOpenClosedPopup();

		//hide item container
		HideItemContainerUI();

		//update candidate Items
		UpdateCandidateItems();
	}
	#endregion

	#region UI
	//hide UI GameObject
	public void HideCapsuleUIGO()
	{
		capsuleUIGO.SetActive(false);
	}

	//show UI GameObject
	public void ShowCapsuleUIGO()
	{
		capsuleUIGO.SetActive(true);
	}

	//hide container GameObject
	public void HideItemContainerUI()
	{
		itemContainerGO.SetActive(false);
	}

	//show container GameObject
	public void ShowItemContainerUI()
	{
		//spawn VFX!
		StartCoroutine("SpawnFx");

		//show UI GO!
		ShowCapsuleUIGO();

		//get a random item type
		Const.CapsuleRandomItemType itemType = GetRandomItemType();

		//get a random id
		ObscuredInt itemId = GetRandomItemId(itemType);

		//get localized name of the item
		string itemLocalizedName = GetItemLocalizedName(itemType, itemId);
		//get localized subtitle of the item
		string itemLocalizedSubtitle = GetItemLocalizedSubtitle(itemType);

		//update labels from UI for feedback
		UpdateLabels(itemLocalizedName, itemLocalizedSubtitle);
			
		//update visuals in ui Display
		UpdateVisual(itemType, itemId);

		//show item container
		itemContainerGO.SetActive(true);

		//log msg to flurry
		string logEvent = "CapsuleMachine-ShowUICapsule";

		//parameters of the event
		Dictionary<string, string> parameters = new Dictionary<string, string>();

		//add the reached round
		parameters.Add ("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString ());

		//add the current round number
		parameters.Add ("RoundId", GlobalVars.Instance.RoundId.ToString ());

		//add capsule id
		parameters.Add ("itemType", itemType.ToString());

		//get itemKey
		string itemKey = GetItemKey(itemType, itemId);

		//item key if type == LifeBar, Powerup, Prop, Reskin, Upgrade
		parameters.Add ("itemKey", itemKey);

		//NumSpins for this capsule
		parameters.Add ("NumSpinsGlobal", GlobalVars.Instance.CapsuleMachineNumSpinsGlobal.ToString());

		//track it
		FlurryAnalytics.Instance ().LogEvent (logEvent, parameters);

		//check how we should update this item
		switch (itemType)
		{
			//Reskin
			case Const.CapsuleRandomItemType.Reskin:

				//update candidate reskins
				UpdateCandidateReskins();
			break;
			//Upgrade
			case Const.CapsuleRandomItemType.Upgrade:

				//update candidate upgrades
				UpdateCandidateUpgrades();
			break;
			//Powerup
			case Const.CapsuleRandomItemType.Powerup:

				//update candidate powerups
				UpdateCandidatePowerups();
			break;
			//Prop
			case Const.CapsuleRandomItemType.Prop:

				//update candidate props
				UpdateCandidateProps();
			break;
			//LifeBar
			case Const.CapsuleRandomItemType.LifeBar:

				//update candidate life bars
				UpdateCandidateLifeBars();
			break;
		}
	}
	#endregion

	#region VFX methods
	//spawn serie of Fx
	IEnumerator SpawnFx()
	{
		//spawn particle with a delay before spawning
		yield return new WaitForSeconds(particleDelay);

		//spawn particles that will reveal the item prized
		for (int particleIndex = 0; particleIndex < particlePrefabs.Length; particleIndex++)
		{
			GameObject newGO = Instantiate(particlePrefabs[particleIndex], itemContainerGO.transform.position, Quaternion.identity) as GameObject;

			//let's GUI
			int layer = LayerMask.NameToLayer("Gui");

			//let's be recursive!
			SetLayerRecursive(newGO, layer);
		}
	}
		
	//set layer for the GO and its direct children
	void SetLayerRecursive(GameObject go, int layerId)
	{
		//set layer for this GO
		go.layer = layerId;

		//set layer in all children GO as well
		for (int childIndex = 0; childIndex < go.transform.childCount; childIndex++)
		{
		    go.transform.GetChild(childIndex).gameObject.layer = layerId;
		}
	}
	#endregion

	#region helper UI methods
	//update label text from a given key
	private void UpdateLabels(string itemLocalizedName, string itemLocalizedSubtitle)
	{
		//update the label UI with appropriate info
		capsuleItemLabel.text = LocalizationMgr.Instance.GetTextValue("Capsule.Desc.YouGot") + " " + itemLocalizedName;

		//udpate subtitle label
		capsuleSubtitleLabel.text = itemLocalizedSubtitle;
	}
		
	//get scale factor for the ui element, per itemType
	private float GetScaleFactor(Const.CapsuleRandomItemType itemType)
	{
		switch (itemType)
		{
		//CurrencyType: Coins
		case Const.CapsuleRandomItemType.Coins:
			return 1f;

		//CurrencyType: Diamonds
		case Const.CapsuleRandomItemType.Diamond:
			return 1f;

		//Energy (which number corresponds to Bars?)
		case Const.CapsuleRandomItemType.Energy:
			return 2f;

		//LifeBar
		case Const.CapsuleRandomItemType.LifeBar:
			return 1f;

		//Powerup
		case Const.CapsuleRandomItemType.Powerup:
			return 0.3f;

		//Prop 
		case Const.CapsuleRandomItemType.Prop:
			return 1f;

		//Reskin (Champion Suit)
		case Const.CapsuleRandomItemType.Reskin:
			return 0.8f;

		//Upgrade
		case Const.CapsuleRandomItemType.Upgrade:
			return 1f;

		//if none really found, defaults to 1
		default:
			return 1f;
		}
	}

	//update the ui visual, sprite or texture
	private void UpdateVisual(Const.CapsuleRandomItemType itemType, int itemId)
	{
		//powerup bg
		powerupWidgetBG.enabled = false;
		//this is a sprite!
		capsuleItemUISprite.enabled = false;
		//this is a texture!
		capsuleItemUITexture.enabled = false;

		// Find returns default(ChanceInfo) when no entry matches this itemType, so every item type
		// that can be awarded needs an entry in chanceInfoList or the reads below act on empty
		// fields.
		ChanceInfo info = chanceInfoList.Find(i => i.itemType == itemType);

		// A sprite name takes priority over a texture, and the texture over a per-item lookup;
		// only the per-item lookup path passes through ConstraintSize.
		if (info.spriteName.Length > 0)
		{
			//set scale
			capsuleItemUISprite.transform.parent.localScale = Vector3.one * GetScaleFactor(itemType);

			//update sprite
			capsuleItemUISprite.spriteName = info.spriteName;

			//make it pixel perfect
			capsuleItemUISprite.MakePixelPerfect ();

			//sprite! mother$@$#
			capsuleItemUISprite.enabled = true;
		}
		else if (info.texture)
		{
			//set scale
			capsuleItemUITexture.transform.parent.localScale = Vector3.one * GetScaleFactor(itemType);

			//update texture
			capsuleItemUITexture.mainTexture = info.texture;

			//make it pixel perfect
			capsuleItemUITexture.MakePixelPerfect ();

			//texture rocks!
			capsuleItemUITexture.enabled = true;
		}
		else //else we need to quick-check to get the texture out
		{
			//get texture from itemType
			Texture itemTexture = GetItemTexture(itemType, itemId);
			
			//if textue found!
			if (itemTexture != null)
			{
				//set scale
				capsuleItemUITexture.transform.parent.localScale = Vector3.one * GetScaleFactor(itemType);

				//update texture
				capsuleItemUITexture.mainTexture = itemTexture;

				//make it pixel perfect
				capsuleItemUITexture.MakePixelPerfect ();

				//texture rocks!
				capsuleItemUITexture.enabled = true;

				//constraint size based on max bounds
				ConstraintSize(capsuleItemUITexture);
			}
		}

		//check specific itemType
		switch (itemType)
		{
			//show powerup bg
			case Const.CapsuleRandomItemType.Powerup:

				//powerup bg
				powerupWidgetBG.enabled = true;
			break;
		}
	}

	//constraint scale
	private void ConstraintSize(UITexture uiTexture)
	{
		// This reads capsuleItemUITexture rather than the uiTexture parameter, so the result only
		// matches the argument when the two are the same widget.
		Vector2 localSize = capsuleItemUITexture.localSize;

		//max bound size is bigger than image size, means that the image width or height is smaller than our max size constraint
		if (localSize.x < maxItemSize.x && localSize.y < maxItemSize.y)
		{
			//w >=h , image width and height are smaller than our max bounds
			if (localSize.x >= localSize.y)
			{
				//apply width as max bounds, recalculate height accordingy to the bounds set
				int w = (int)maxItemSize.x;
				// The image fits inside both bounds, so the longer side is scaled up to its bound.
				// Example: 100x50 with a 200x200 maximum has its width set to 200 and its height
				// to 50 * (200/100) = 100.
				int h = (int)(localSize.y * (maxItemSize.x / localSize.x));
				
				//set new dimensions
				capsuleItemUITexture.SetDimensions(w, h);
			}
			//w < h, image width and height are smaller than our max bounds
			else
			{
				//appy height as max bounds, recalculate width accordingly to the bounds set
				int w = (int)(localSize.x * (maxItemSize.y / localSize.y));
				int h = (int)maxItemSize.y;
				
				//set new dimensions
				capsuleItemUITexture.SetDimensions(w, h);
			}
		} 
		//one of the values of the image is bigger than it's max bound constraint
		else
		{
			//the difference that is either positive or negative accordingly
			float diffWidth = 0f;
			float diffHeight = 0f;
			
			//found positive width diff
			if (localSize.x > maxItemSize.x)
			{
				// Only an overflowing side gets a positive difference; a side that fits leaves its
				// difference at zero.
				diffWidth = localSize.x - maxItemSize.x;
			}
			
			//found positive height diff
			if (localSize.y > maxItemSize.y)
			{
				diffHeight = localSize.y - maxItemSize.y;
			}
			
			//if xpositive diff, then constraint width
			if (diffWidth > diffHeight)
			{
				//apply width as max bounds, recalculate height accordingy to the bounds set
				int w = (int)maxItemSize.x;
				// Width overflows more, so it is clamped and the height keeps the aspect ratio.
				// Example: 400x100 with a 200x200 maximum becomes 200x50.
				int h = (int)(localSize.y * (maxItemSize.x / localSize.x));
				
				//set new dimensions
				capsuleItemUITexture.SetDimensions(w, h);
			}
			else
			{
				//appy height as max bounds, recalculate width accordingly to the bounds set
				int w = (int)(localSize.x * (maxItemSize.y / localSize.y));
				// A tie, including the case where only height overflows, clamps the height.
				// Example: 100x300 with a 200x200 maximum becomes 66x200 after truncation.
				int h = (int)maxItemSize.y;
				
				//set new dimensions
				capsuleItemUITexture.SetDimensions(w, h);
			}
		}
	}

	//get item texture if possible
	private Texture GetItemTexture(Const.CapsuleRandomItemType itemType, int itemId)
	{
		//texture gathered
		Texture texture = null;

		switch (itemType)
		{
			//Powerup
			case Const.CapsuleRandomItemType.Powerup:

				// The itemId must come from GetRandomItemId on the same candidate list that
				// existed before this spin's candidates are rebuilt; ShowItemContainerUI keeps
				// that order.
				texture = candidatePowerupsList[itemId].texture;
			break;
			//Prop
			case Const.CapsuleRandomItemType.Prop:

				texture = candidatePropsList[itemId].texture;
			break;
			//Reskin
			case Const.CapsuleRandomItemType.Reskin:

				texture = candidateReskinsList[itemId].iconTexture;
			break;
			//Upgrade
			case Const.CapsuleRandomItemType.Upgrade:

				texture = candidateUpgradesList[itemId].texture;
			break;
			//LifeBar
			case Const.CapsuleRandomItemType.LifeBar:

			// LifeBar returns a null texture here, so UpdateVisual shows no image unless the
			// ChanceInfo entry supplies a sprite or a texture.
			break;
		}
		return texture;
	}
	#endregion

	#region update candidates
	//update candidate reskins only for the champions selected in the stage
	void UpdateCandidateReskins()
	{
		//clear last
		candidateReskinsList.Clear();

		//update from loaded fighters list
		for (int fighterIndex = 0; fighterIndex < loadFighters.LoadedFightersGOList.Count; fighterIndex++)
		{
			MaterialChanger loadedMC = loadFighters.LoadedFightersGOList[fighterIndex].GetComponent<MaterialChanger>();

			// A fighter without a MaterialChanger is skipped and contributes no reskins instead of
			// stopping the whole rebuild.
			if (!loadedMC)
			{
				Debug.LogError("could not find MaterialChanger component for " + loadFighters.LoadedFightersGOList[fighterIndex].name);
				continue;
			}

			// reskin index
			for (int reskinIndex = 0; reskinIndex < loadedMC.reskins.Length; reskinIndex++)
			{
				//check if we don't own, then it can be a candidate
				if (!GlobalVars.Instance.IsReskinOwned(loadFighters.LoadedFightersGOList[fighterIndex].GetComponent<Fighter>().champion, loadedMC.reskins[reskinIndex]))
				{
					// Only reskins of fighters that are currently loaded can become candidates, so
					// the list depends on the fighters in the current stage.
					candidateReskinsList.Add(loadedMC.reskins[reskinIndex]);
				}
			}
		}
	}

	//update candidate upgrades - for all champs
	void UpdateCandidateUpgrades()
	{
		//cleanup last
		candidateUpgradesList.Clear();

		//check over all champions (not just for the loaded ones!)
		for (int championIndex = 0; championIndex < GlobalVars.NumChampions; championIndex++)
		{
			Const.Champion champion = (Const.Champion)championIndex;

			//walk over all upgrade parts
			for (int upgradePartIndex = 0; upgradePartIndex < GlobalVars.NumUpgradeParts; upgradePartIndex++)
			{
				//get upgrade part in terms of Const.UpgradePart
				Const.UpgradePart upgradePart = (Const.UpgradePart)upgradePartIndex;

				//get the level
				int currentLevel = GlobalVars.Instance.GetUpgradePartLvl(champion, upgradePart);

				//check if this is the end of the upgrade per this upgrade part
				if (currentLevel == Const.UpgradePartWaitTime.Length)
				{
					//done with these, goto next
					continue;
				}

				//no upgrade data for the next level, it cannot be awarded
				if (GetUpgradeData(champion, upgradePart, currentLevel + 1) == null)
				{
					continue;
				}

				//found candidate upgrade
				UpgradeInfo candidate = new UpgradeInfo(champion, upgradePart, currentLevel + 1);
				
				//store candidate
				candidateUpgradesList.Add(candidate);
			}
		}
	}

	//update candidate powerups - for all champs
	void UpdateCandidatePowerups()
	{
		//cleanup last
		candidatePowerupsList.Clear();

		//check over all champions (not just for the loaded ones!)
		for (int championIndex = 0; championIndex < GlobalVars.NumChampions; championIndex++)
		{
			Const.Champion champion = (Const.Champion)championIndex;
			
			//check special attack types
			for (int specialTypeIndex = 0; specialTypeIndex < GlobalVars.NumSpecialTypes; specialTypeIndex++)
			{
				Const.SpecialType specialType = (Const.SpecialType)specialTypeIndex;
				
				//check if champion does not have this spacial type equipped
				if (!GlobalVars.Instance.GetEquippedSpecials(champion, specialType))
				{
					//found candidate powerup
					PowerupInfo candidate = new PowerupInfo(champion, specialType);

					//store candidate
					candidatePowerupsList.Add(candidate);
				}
			}
		}
	}

	//update candidate props
	void UpdateCandidateProps()
	{
	}

	//update candidate life bars
	void UpdateCandidateLifeBars()
	{
	}

	//update candidate items
	void UpdateCandidateItems()
	{
		//update reskins
		UpdateCandidateReskins();

		//update upgrades
		UpdateCandidateUpgrades();

		//update powerups
		UpdateCandidatePowerups();

		//update props
		UpdateCandidateProps();

		//update life bars
		UpdateCandidateLifeBars();
	}
	#endregion

	#region can get item methods
	//can get energy or not?
	private ObscuredBool CanGetEnergy()
	{
		return GlobalVars.Instance.EnergyBarsCount < (int)Const.EnergyMaxBars;
	}

	//can get powerup?
	private ObscuredBool CanGetPowerup()
	{
		// All CanGet checks read the candidate lists, so those lists must be rebuilt first;
		// OnEnable and ShowItemContainerUI both do this.
		return candidatePowerupsList.Count > 0;
	}

	//can get prop?
	private ObscuredBool CanGetProp()
	{
		return candidatePropsList.Count > 0;
	}

	//can get upgrade?
	private ObscuredBool CanGetUpgrade()
	{
		return (candidateUpgradesList.Count > 0);
	}

	//can get reskin?
	private ObscuredBool CanGetReskin()
	{
		return candidateReskinsList.Count > 0;
	}

	//can get life bar?
	private ObscuredBool CanGetLifeBar()
	{
		return candidateLifeBarsList.Count > 0;
	}

	//can get normal items, diamonds and coins are applicable by default
	private bool CanGetItem(Const.CapsuleRandomItemType item)
	{
		//check condition
		switch (item)
		{
			//extra energy
			case Const.CapsuleRandomItemType.Energy:
				return CanGetEnergy();
			//reskin
			case Const.CapsuleRandomItemType.Reskin:
				return CanGetReskin();
			//upgrades
			case Const.CapsuleRandomItemType.Upgrade:
				return CanGetUpgrade();
			//special attacks
			case Const.CapsuleRandomItemType.Powerup:
				return CanGetPowerup();
			//prop
			case Const.CapsuleRandomItemType.Prop:
				return CanGetProp();
			//life bar
			case Const.CapsuleRandomItemType.LifeBar:
				return CanGetLifeBar();
			//default defaults to true
			default:
				return true;
		}
	}
	#endregion

	#region get random item
	//get a random item type based on weights
	private Const.CapsuleRandomItemType GetRandomItemType()
	{
		//give exclusive first prize as energy
		if (GlobalVars.Instance.CapsuleMachineNumSpinsGlobal == 1)
		{
			return Const.CapsuleRandomItemType.Energy;
		}
		
		//give exclusive second prize as coins
		if (GlobalVars.Instance.CapsuleMachineNumSpinsGlobal == 3)
		{
			return Const.CapsuleRandomItemType.Coins;
		}

		//give exclusive third prize as energy
		if (GlobalVars.Instance.CapsuleMachineNumSpinsGlobal == 5)
		{
			return Const.CapsuleRandomItemType.Energy;
		}

		//candidate list of item types
		List<Const.CapsuleRandomItemType> candidateTypes = new List<Const.CapsuleRandomItemType>();

		//generate candidate list of item types
		for (int numCapsuleItemTypeIndex = 0; numCapsuleItemTypeIndex < GlobalVars.NumCapsuleRandomItemTypes; numCapsuleItemTypeIndex++)
		{
			//Const value type
			Const.CapsuleRandomItemType itemType = (Const.CapsuleRandomItemType)numCapsuleItemTypeIndex;

			//whether we can get this item
			if (CanGetItem(itemType))
			{
				//store candidate item
				candidateTypes.Add(itemType);
			}
		}

		//walk over candidate types
		for (int candidateId = 0; candidateId < candidateTypes.Count; candidateId++)
		{
			//get a random weighted number
			if (Random.Range(0f, 1f) <= chanceInfoList.Find(i => i.itemType == candidateTypes[candidateId]).itemChance)
			{
				//winner!!
				return candidateTypes[candidateId];
			}
		}
		
		//this should not happen!
		Debug.LogError ("this should not happen, if there is at least a Chance 1 (on the Chance Info List)");

		//for safety, return coins
		return Const.CapsuleRandomItemType.Coins;
	}

	//get an upgrade data for an upgrade part
	public UpgradeData GetUpgradeData(Const.Champion champion, Const.UpgradePart upgradePart, int lvl)
	{
		// Returns null when no UpgradeData matches this champion, part and level.
		return GlobalVars.Instance.UpgradesList.Find( i => i.champion == champion && i.upgradePart == upgradePart && i.levelId == lvl);
	}

	// get actual item that was prized, by it's type
	private int GetRandomItemId(Const.CapsuleRandomItemType itemType)
	{
		//based on the item type prized, give it - always returns 1 except for reskins, upgrade, special attack and props
		switch (itemType)
		{
			//CurrencyType: Coins
			case Const.CapsuleRandomItemType.Coins:

				//award coins
				GlobalVars.Instance.CreditBalance (Const.CurrencyType.Coins, prizeCoins);

				//coins does not have an array of possibilities!
				return 1;

			//CurrencyType: Diamonds
			case Const.CapsuleRandomItemType.Diamond:

				//award diamonds
				GlobalVars.Instance.CreditBalance (Const.CurrencyType.Diamonds, prizeDiamonds);

				//diamond does not have array of possibilities as well
				return 1;

			//Energy (which number corresponds to Bars?)
			case Const.CapsuleRandomItemType.Energy:
				GlobalVars.Instance.AddBars(prizeEnergy);

				//energy does not have array of possibilities as well
				return 1;

			//Powerup, need to equip the item that was prized
			case Const.CapsuleRandomItemType.Powerup:

				//get random candidate
				ObscuredInt randomPowerup = Random.Range(0, candidatePowerupsList.Count);

				//equip the Power up prized
				GlobalVars.Instance.SetEquippedSpecials(candidatePowerupsList[randomPowerup].champion, candidatePowerupsList[randomPowerup].specialType, true); 

				//assign color to widget bg
				powerupWidgetBG.color = SpecialAttackFiller.Instance.Colors[(int)candidatePowerupsList[randomPowerup].champion].color;
				
				//return random powerup
				return randomPowerup;

			//Reskin (Champion Suit) - buy it directly 
			case Const.CapsuleRandomItemType.Reskin:

				//get random candidate
				ObscuredInt randomReskin = Random.Range(0, candidateReskinsList.Count);

				//buy it right away
				GlobalVars.Instance.BuyReskin(candidateReskinsList[randomReskin].Champion, candidateReskinsList[randomReskin]);

				//return random reskin
				return randomReskin;

			//Upgrade - buy it directly and deliver right away
			case Const.CapsuleRandomItemType.Upgrade:

				//get random candidate
				ObscuredInt randomUpgrade = Random.Range(0, candidateUpgradesList.Count);
				
				//get upgrade data
				UpgradeData uData = GetUpgradeData(candidateUpgradesList[randomUpgrade].champion, candidateUpgradesList[randomUpgrade].upgradePart, candidateUpgradesList[randomUpgrade].lvl);

				//upgrade data pointer is null, weird, return 0 and log error
				if (uData == null)
				{
					Debug.LogError ("uData is null, this should not happen!!!");
					// Returns 0 without awarding anything, but the caller still shows and logs
					// candidate 0 as the prize.
					return 0;
				}

				//buy the upgrade
				GlobalVars.Instance.BuyUpgradePart(uData);

				//now deliver right away
				GlobalVars.Instance.DeliverNowAndEquipUP(uData);

				//return random upgrade
				return randomUpgrade;

			//Prop
			case Const.CapsuleRandomItemType.Prop:

				//get random candidate
				ObscuredInt randomProp = Random.Range(0, candidatePropsList.Count);

				return randomProp;

			//LifeBar
			case Const.CapsuleRandomItemType.LifeBar:

				//get random candidate
				ObscuredInt randomLifeBar = Random.Range(0, candidateLifeBarsList.Count);

				return randomLifeBar;

			default:
				Debug.LogError ("undefined item type " + itemType);
				return 0;
		}
	}
	#endregion

	#region get item properties
	//get item name, by its kind and by its id
	private string GetItemLocalizedName(Const.CapsuleRandomItemType itemType, int itemId)
	{
		//get item key 
		string itemKey = GetItemKey(itemType, itemId);

		//potential return value
		string retValue = "";

		//based on the item type prized, give it - always returns 1 except for reskins, upgrade, special attack and props
		switch (itemType)
		{
			//CurrencyType: Coins
			case Const.CapsuleRandomItemType.Coins:
				
				//like $600 coins
				retValue = "$" + itemKey + " " + LocalizationMgr.Instance.GetTextValue("Common.Coins");

			break;

			//CurrencyType: Diamonds
			case Const.CapsuleRandomItemType.Diamond:
				
				//like 2 diamonds
				retValue = itemKey + " " + LocalizationMgr.Instance.GetTextValue("Common.Diamond");

			break;

			//Energy (which number corresponds to Bars?)
			case Const.CapsuleRandomItemType.Energy:

				//like toy battery
				retValue = LocalizationMgr.Instance.GetTextValue(itemKey);

			break;

			//Powerup, need to equip the item that was prized
			case Const.CapsuleRandomItemType.Powerup:

				//get special attack name
				retValue = LocalizationMgr.Instance.GetTextValue(itemKey);

			break;

			//Prop 
			case Const.CapsuleRandomItemType.Prop:

				retValue = LocalizationMgr.Instance.GetTextValue(itemKey);

			break;

			//Reskin (Champion Suit) - buy it directly 
			case Const.CapsuleRandomItemType.Reskin:

				//get specific key
				retValue = itemKey;

			break;

			//Upgrade
			case Const.CapsuleRandomItemType.Upgrade:

				retValue = LocalizationMgr.Instance.GetTextValue(itemKey);

			break;

			//LifeBar
			case Const.CapsuleRandomItemType.LifeBar:

				retValue = LocalizationMgr.Instance.GetTextValue(itemKey);

			break;

			default:
				Debug.LogError ("undefined item type " + itemType);
			break;
		}
		
		return retValue;
	}

	//get item key
	private string GetItemKey(Const.CapsuleRandomItemType itemType, int itemId)
	{
		//based on the item type prized, give it - always returns 1 except for reskins, upgrade, special attack and props
		switch (itemType)
		{
			//CurrencyType: Coins
			case Const.CapsuleRandomItemType.Coins:
				
				//like 5,000
				return GlobalVars.Instance.GetFormattedNumber((int)prizeCoins);
				
			//CurrencyType: Diamonds
			case Const.CapsuleRandomItemType.Diamond:
				
				//like 1
				return GlobalVars.Instance.GetFormattedNumber((int)prizeDiamonds);
			
			//like toy battery
			case Const.CapsuleRandomItemType.Energy:
				return "Capsule.Item.ToyBattery";

			//Powerup, need to equip the item that was prized
			case Const.CapsuleRandomItemType.Powerup:

				//like Rapid Swing
				return candidatePowerupsList[itemId].name;

			//Prop 
			case Const.CapsuleRandomItemType.Prop:
				return candidatePropsList[itemId].name;

			//Reskin (Champion Suit) - buy it directly 
			case Const.CapsuleRandomItemType.Reskin:
				//like Hulk Suit
				return candidateReskinsList[itemId].name + " Suit";

			//Upgrade
			case Const.CapsuleRandomItemType.Upgrade:
				return candidateUpgradesList[itemId].name;

			//LifeBar
			case Const.CapsuleRandomItemType.LifeBar:

				return candidateLifeBarsList[itemId].name;

			default:
				Debug.LogError ("undefined item type " + itemType);
				return "unkown";
		}
	}

	//get item localized subtitle
	private string GetItemLocalizedSubtitle(Const.CapsuleRandomItemType itemType)
	{
		//based on the item type prized, give it - always returns 1 except for reskins, upgrade, special attack and props
		switch (itemType)
		{
			//CurrencyType: Coins
			//CurrencyType: Diamonds
			case Const.CapsuleRandomItemType.Coins:
			case Const.CapsuleRandomItemType.Diamond:

				//like "You can purchase anything with these!"
				return LocalizationMgr.Instance.GetTextValue("Capsule.Subtitle.Currency");

			//Energy (which number corresponds to Bars?)
			case Const.CapsuleRandomItemType.Energy:

				//like "You can refill your super attacks with these!"
				return LocalizationMgr.Instance.GetTextValue("Capsule.Subtitle.Energy");

			//Prop 
			case Const.CapsuleRandomItemType.Prop:
				return LocalizationMgr.Instance.GetTextValue("Capsule.Subtitle.Prop");

			//Reskin (Champion Suit) - buy it directly 
			case Const.CapsuleRandomItemType.Reskin:
				
				return LocalizationMgr.Instance.GetTextValue("Capsule.Subtitle.Reskin");

			//Upgrade
			case Const.CapsuleRandomItemType.Upgrade:
				return LocalizationMgr.Instance.GetTextValue("Capsule.Subtitle.Upgrade");

			//Powerup, need to equip the item that was prized
			case Const.CapsuleRandomItemType.Powerup:

				return LocalizationMgr.Instance.GetTextValue("Capsule.Subtitle.Powerup");
			//LifeBar
			case Const.CapsuleRandomItemType.LifeBar:
				
				//Lifebar
				return LocalizationMgr.Instance.GetTextValue("Capsule.Subtitle.LifeBar");

			default:
				Debug.LogError ("undefined item type " + itemType);
				return "unkown";
		}
	}

	//helper method to access the powerup title keys
	public string GetPowerupKey(Const.Champion champion, Const.SpecialType specialType)
	{
		return powerupsFiller.GetPowerUpInfo(champion, specialType).titleKey;
	}

	//helper method to access the powerup icons
	public Texture GetPowerupTexture(Const.Champion champion, Const.SpecialType specialType)
	{
		UISpecialData powerupUIData = powerupsFiller.DataList.Find (i => i.champion == champion && i.specialType == specialType);

		//quick sanity
		if (powerupUIData != null)
		{
			// Takes the first UISpecialIconSpecific in the hierarchy, including inactive ones. If
			// none exists, indexing this empty array throws.
			UISpecialIconSpecific powerupUIIconSpecific = powerupUIData.GetComponentsInChildren<UISpecialIconSpecific>(true)[0];

			//return texture
			return powerupUIIconSpecific.Texture.mainTexture;
		}

		//return null if no texture found
		return null;
	}
	#endregion
}

//potential powerups available for unlock inside capsule
[System.Serializable]
public struct PowerupInfo
{
	public Const.Champion champion;
	public Const.SpecialType specialType;
	public string name;
	public Texture texture;

	//quick constructor
	public PowerupInfo(Const.Champion champion, Const.SpecialType specialType)
	{
		this.champion = champion;
		this.specialType = specialType;
		// This reads CapsuleController.Instance, so the struct can only be built after the
		// controller's Awake has run.
		this.name = CapsuleController.Instance.GetPowerupKey(champion, specialType);
		this.texture = CapsuleController.Instance.GetPowerupTexture(champion, specialType);
	}
}

//potential upgrades available for unlock inside capsule
[System.Serializable]
public struct UpgradeInfo
{
	public Const.Champion champion;
	public Const.UpgradePart upgradePart;
	public ObscuredInt lvl;
	public string name;
	public Texture texture;

	//quick constructor
	public UpgradeInfo(Const.Champion champion, Const.UpgradePart upgradePart, ObscuredInt lvl)
	{
		this.champion = champion;
		this.upgradePart = upgradePart;
		this.lvl = lvl;
		// The name is built from text in code and is not a localization key, yet
		// GetItemLocalizedName still passes it to GetTextValue.
		this.name = Const.ChampionNames[(int)champion] + " " + upgradePart.ToString() + " Level" + lvl + " Upgrade Part";

		//load texture!
		UpgradeData upgradeData = CapsuleController.Instance.GetUpgradeData(champion, upgradePart, lvl);

		//notify if not there
		if (!upgradeData)
		{
			Debug.LogWarning ("could not find UpgradeData for " + champion.ToString() + " " + upgradePart.ToString() + " lvl:" + lvl.ToString());
			this.texture = null;
			return;
		}

		//found!
		this.texture = upgradeData.texture;
	}
}

//potential RandomPrize available for unlock inside capsule
[System.Serializable]
public struct LifeBarInfo
{
	public Const.Champion champion;
	public float life;
	public string name;

	//quick constructor
	public LifeBarInfo(Const.Champion champion, float life)
	{
		this.champion = champion;
		this.life = life;
		this.name = Const.ChampionNames[(int)champion] + " " + "Life Bar Refill";
	}
}
