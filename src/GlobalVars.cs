/*
 * Holds the player's saved state in one singleton that survives scene loads: currency, energy
 * bars, round progress, toy and upgrade purchases, tutorial and dialog flags, settings and
 * achievement counters. Setters for saved values write to ObscuredPrefs and save at once.
 * LoadPlayerPrefs reads everything back in a single pass, which Update starts on its second call,
 * after Awake has set the crypto key. Once loading is done, Update runs Refresh about once a
 * second to refill energy from elapsed time and finish timed toy and upgrade deliveries whose wait
 * is over. Pending purchases keep their purchase time in prefs, so the delivery lists can be
 * rebuilt after a restart. The class also sends social, rating and mail actions to the native
 * plug-ins and applies their results to the same saved state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using NativeToolbox;
using System.Linq;
using System.Globalization;

/// <summary>
/// Awake makes the latest created component the static Instance and keeps its GameObject across
/// scene loads, so other code reaches this state through GlobalVars.Instance.
/// </summary>
public class GlobalVars : MonoBehaviour
{
	public bool GodMode;

	/// <summary>
	/// The number of piece slots per champion. ownedToyPieces is sized from this value when the
	/// component is constructed, and GetNumPieces returns it for every champion.
	/// </summary>
	public static int MaxToyPieces = 15;

	/// <summary>
	/// Achievement counters. LoadAchievementsValues writes them straight into these backing fields,
	/// so restoring saved counts reports no progress to Google Play Games.
	/// </summary>
	ObscuredInt _numStars1 = 0;
	ObscuredInt _numStars2 = 0;
	ObscuredInt _numStars3 = 0;
	ObscuredInt _numMovesCombos = 0;
	ObscuredInt _numMovesPerfects = 0;
	ObscuredInt _numMovesSpecials = 0;
	ObscuredInt _numBonusPerfectDefense = 0;
	ObscuredInt _numBonusFirstHit = 0;
	ObscuredInt _numBonusTime = 0;
	ObscuredInt _numBonusLose = 0;
	ObscuredInt _numBuyToys = 0;
	ObscuredInt _numBuyPowerUps = 0;
	ObscuredInt _numBuySuits = 0;

	/// <summary>
	/// Every counter property below works the same way. Any change of value, up or down and by any
	/// amount, increments its achievement by exactly one step when a Google Play Games user is
	/// logged in, then stores and saves the new value. The callers shown here use ++, so each call
	/// matches one step.
	/// </summary>
	public ObscuredInt NumStars1 { 
		get { return _numStars1; } 
		set { 
			// Setting the current value again does nothing: no achievement step and no save.
			if (_numStars1 != value)
			{
				if(GoogleGPGS.Instance().IsUserLoggedIn() == true)
					GoogleGPGS.Instance().IncrementAchievement(GPGSAStarIsBornACHId, 1);
				_numStars1 = value;
				ObscuredPrefs.SetInt(Const.PlayerPrefs_AchStars1, value);
				ObscuredPrefs.Save();
			}
		} 
	}
	public ObscuredInt NumStars2 { 
		get { return _numStars2; } 
		set { 
			if (_numStars2 != value)
			{
				if(GoogleGPGS.Instance().IsUserLoggedIn() == true)
					GoogleGPGS.Instance().IncrementAchievement(GPGSRisingStarACHId, 1);
				_numStars2 = value;
				ObscuredPrefs.SetInt(Const.PlayerPrefs_AchStars2, value);
				ObscuredPrefs.Save();
			}
		} 
	}
	public ObscuredInt NumStars3 { 
		get { return _numStars3; } 
		set { 
			if (_numStars3 != value)
			{
				if(GoogleGPGS.Instance().IsUserLoggedIn() == true)
					GoogleGPGS.Instance().IncrementAchievement(GPGSHollywoodStarACHId, 1);
				_numStars3 = value;
				ObscuredPrefs.SetInt(Const.PlayerPrefs_AchStars3, value);
				ObscuredPrefs.Save();
			}
		} 
	}
	public ObscuredInt NumMovesCombos { 
		get { return _numMovesCombos; } 
		set { 
			if (_numMovesCombos != value)
			{
				if(GoogleGPGS.Instance().IsUserLoggedIn() == true)
					GoogleGPGS.Instance().IncrementAchievement(GPGSComboManiacACHId, 1);
				_numMovesCombos = value;
				ObscuredPrefs.SetInt(Const.PlayerPrefs_AchMovesCombos, value);
				ObscuredPrefs.Save();
			}
		} 
	}
	public ObscuredInt NumMovesPerfects { 
		get { return _numMovesPerfects; } 
		set { 
			if (_numMovesPerfects != value)
			{
				if(GoogleGPGS.Instance().IsUserLoggedIn() == true)
					GoogleGPGS.Instance().IncrementAchievement(GPGSPerfectGuyACHId, 1);
				_numMovesPerfects = value;
				ObscuredPrefs.SetInt(Const.PlayerPrefs_AchMovesPerfects, value);
				ObscuredPrefs.Save();
			}
		} 
	}
	public ObscuredInt NumMovesSpecials { 
		get { return _numMovesSpecials; } 
		set { 
			if (_numMovesSpecials != value)
			{
				if(GoogleGPGS.Instance().IsUserLoggedIn() == true)
					GoogleGPGS.Instance().IncrementAchievement(GPGSSomeoneSpecialACHId, 1);
				_numMovesSpecials = value;
				ObscuredPrefs.SetInt(Const.PlayerPrefs_AchMovesSpecials, value);
				ObscuredPrefs.Save();
			}
		} 
	}
	public ObscuredInt NumBonusPerfectDefense { 
		get { return _numBonusPerfectDefense; } 
		set { 
			if (_numBonusPerfectDefense != value)
			{
				if(GoogleGPGS.Instance().IsUserLoggedIn() == true)
					GoogleGPGS.Instance().IncrementAchievement(GPGSNotAScratchACHId, 1);
				_numBonusPerfectDefense = value;
				ObscuredPrefs.SetInt(Const.PlayerPrefs_AchBonusPerfectDefense, value);
				ObscuredPrefs.Save();
			}
		} 
	}
	public ObscuredInt NumBonusFirstHit { 
		get { return _numBonusFirstHit; } 
		set { 
			if (_numBonusFirstHit != value)
			{
				if(GoogleGPGS.Instance().IsUserLoggedIn() == true)
					GoogleGPGS.Instance().IncrementAchievement(GPGSFastGunACHId, 1);
				_numBonusFirstHit = value;
				ObscuredPrefs.SetInt(Const.PlayerPrefs_AchBonusFirstHit, value);
				ObscuredPrefs.Save();
			}
		} 
	}
	public ObscuredInt NumBonusTime { 
		get { return _numBonusTime; } 
		set { 
			if (_numBonusTime != value)
			{
				if(GoogleGPGS.Instance().IsUserLoggedIn() == true)
					GoogleGPGS.Instance().IncrementAchievement(GPGSEfficientACHId, 1);
				_numBonusTime = value;
				ObscuredPrefs.SetInt(Const.PlayerPrefs_AchBonusTime, value);
				ObscuredPrefs.Save();
			}
		} 
	}
	public ObscuredInt NumBonusLose { 
		get { return _numBonusLose; } 
		set { 
			if (_numBonusLose != value)
			{
				if(GoogleGPGS.Instance().IsUserLoggedIn() == true)
					GoogleGPGS.Instance().IncrementAchievement(GPGSWhatALoserACHId, 1);
				_numBonusLose = value;
				ObscuredPrefs.SetInt(Const.PlayerPrefs_AchBonusLose, value);
				ObscuredPrefs.Save();
			}
		} 
	}
	/// <summary>
	/// This counter is private, unlike the others; within this class only BuyToyBox steps it.
	/// </summary>
	ObscuredInt NumBuyToys { 
		get { return _numBuyToys; } 
		set { 
			if (_numBuyToys != value)
			{
				if(GoogleGPGS.Instance().IsUserLoggedIn() == true)
					GoogleGPGS.Instance().IncrementAchievement(GPGSCollectorACHId, 1);
				_numBuyToys = value;
				ObscuredPrefs.SetInt(Const.PlayerPrefs_AchBuyToys, value);
				ObscuredPrefs.Save();
			}
		} 
	}
	public ObscuredInt NumBuyPowerUps { 
		get { return _numBuyPowerUps; } 
		set { 
			if (_numBuyPowerUps != value)
			{
				if(GoogleGPGS.Instance().IsUserLoggedIn() == true)
					GoogleGPGS.Instance().IncrementAchievement(GPGSPowerManACHId, 1);
				_numBuyPowerUps = value;
				ObscuredPrefs.SetInt(Const.PlayerPrefs_AchBuyPowerUps, value);
				ObscuredPrefs.Save();
			}
		} 
	}
	public ObscuredInt NumBuySuits { 
		get { return _numBuySuits; } 
		set { 
			if (_numBuySuits != value)
			{
				if(GoogleGPGS.Instance().IsUserLoggedIn() == true)
					GoogleGPGS.Instance().IncrementAchievement(GPGSDressedToKillACHId, 1);
				_numBuySuits = value;
				ObscuredPrefs.SetInt(Const.PlayerPrefs_AchBuySuits, value);
				ObscuredPrefs.Save();
			}
		}
	}
	#region IOS GAME CENTER CONSTANTS
	/// <summary>
	/// Public fields are serialized by Unity, so values set in the inspector replace these
	/// initializers when the component loads.
	/// </summary>
	public string GCTopRewardsLBId = "com.zalvirex.battleoftoys.Lb_TopRewards";
	public string GCBestWinTimeLBId = "com.zalvirex.battleoftoys.Lb_FastestWin";
	public string GCMostConsecutiveWinsLBId = "com.zalvirex.battleoftoys.Lb_MostConsecutiveWins";
	public string GCMostCumulativeCurrencyLBId = "com.zalvirex.battleoftoys.Lb_MostCumulativeCurrency";

	public string GCAStarIsBornACHId = "com.zalvirex.battleoftoys.Ach_AStarIsBorn";
	public string GCRisingStarACHId = "com.zalvirex.battleoftoys.Ach_RisingStar";
	public string GCHollywoodStarACHId = "com.zalvirex.battleoftoys.Ach_HollywoodStar";
	public string GCComboManiacACHId = "com.zalvirex.battleoftoys.Ach_ComboManiac";
	public string GCPerfectGuyACHId = "com.zalvirex.battleoftoys.Ach_PerfectGuy";
	public string GCSomeoneSpecialACHId = "com.zalvirex.battleoftoys.Ach_SomeoneSpecial";
	public string GCNotAScratchACHId = "com.zalvirex.battleoftoys.Ach_NotAScratch";
	public string GCFastGunACHId = "com.zalvirex.battleoftoys.Ach_FastGun";
	public string GCEfficientACHId = "com.zalvirex.battleoftoys.Ach_Efficient";
	public string GCWhatALoserACHId = "com.zalvirex.battleoftoys.Ach_WhatALoser";
	public string GCCollectorACHId = "com.zalvirex.battleoftoys.Ach_Collector";
	public string GCPowerManACHId = "com.zalvirex.battleoftoys.Ach_PowerMan";
	public string GCDressedToKillACHId = "com.zalvirex.battleoftoys.Ach_DressedToKill";
	#endregion


	#region ANDROID GOOGLE PLAY GAME SERVICES CONSTANTS
	/// <summary>
	/// Leaderboard and achievement ids for Google Play Games. Like the Game Center ids, they are
	/// serialized and can be set in the inspector.
	/// </summary>
	public string GPGSTopRewardsLBId;
	public string GPGSBestWinTimeLBId;
	public string GPGSMostConsecutiveWinsLBId;
	public string GPGSMostCumulativeCurrencyLBId;

	public string GPGS10PerfectAttacksAchId;
	public string GPGS50PerfectAttacksAchId;
	public string GPGS100PerfectAttacksAchId;
	public string GPGS10GoodAttacksAchId;
	public string GPGS50GoodAttacksAchId;
	public string GPGS100GoodAttacksAchId;
	
	/// <summary>
	/// These are the ids that the counter setters above pass to IncrementAchievement.
	/// </summary>
	public string GPGSAStarIsBornACHId = "YOUR_GPGS_A_STAR_IS_BORN_ACH_ID";
	public string GPGSRisingStarACHId = "YOUR_GPGS_RISING_STAR_ACH_ID";
	public string GPGSHollywoodStarACHId = "YOUR_GPGS_HOLLYWOOD_STAR_ACH_ID";
	public string GPGSComboManiacACHId = "YOUR_GPGS_COMBO_MANIAC_ACH_ID";
	public string GPGSPerfectGuyACHId = "YOUR_GPGS_PERFECT_GUY_ACH_ID";
	public string GPGSSomeoneSpecialACHId = "YOUR_GPGS_SOMEONE_SPECIAL_ACH_ID";
	public string GPGSNotAScratchACHId = "YOUR_GPGS_NOT_A_SCRATCH_ACH_ID";
	public string GPGSFastGunACHId = "YOUR_GPGS_FAST_GUN_ACH_ID";
	public string GPGSEfficientACHId = "YOUR_GPGS_EFFICIENT_ACH_ID";
	public string GPGSWhatALoserACHId = "YOUR_GPGS_WHAT_A_LOSER_ACH_ID";
	public string GPGSCollectorACHId = "YOUR_GPGS_COLLECTOR_ACH_ID";
	public string GPGSPowerManACHId = "YOUR_GPGS_POWER_MAN_ACH_ID";
	public string GPGSDressedToKillACHId = "YOUR_GPGS_DRESSED_TO_KILL_ACH_ID";
	#endregion
	
	public string TwitterAPIKey = string.Empty;
	public string TwitterAPISecret = string.Empty;

	public string FlurryAPIKey = string.Empty;
	
	/// <summary>
	/// SetAppRated opens RateMeUrlAndroid.
	/// </summary>
	public string RateMeUrlAndroid = "market://details?id=com.ZalviRex.ToysAlive";
	public string RateMeUrlIOS = "https://itunes.apple.com/us/app/idYOUR_APP_ID?mt=8";
	
	public string FacebookUrl;
	public string FacebookPageId;
	public string TwitterUrl;
	public string ZalviRexUrl;
	/// <summary>
	/// GooglePlayUrlTiny is appended after a space to the level-up and score messages posted to
	/// Facebook.
	/// </summary>
	public string GooglePlayUrlTiny;
	public string AppStoreUrlTiny;
	/// <summary>
	/// Both mail composers below pass this address to MessagingKit.ShowEmailComposer.
	/// </summary>
	public string FeedbackEmail;

	public string FBUserName = string.Empty;

	/// <summary>
	/// OnTwitterRecommend encodes this texture with EncodeToJPG, which needs the texture to be
	/// readable.
	/// </summary>
	public Texture2D splashTexture;

	public PlayerStats playerStats = new PlayerStats();
	
	/// <summary>
	/// OnAchievementsClick sets this flag in both of its branches, and nothing in this class clears
	/// it. PressedLBButton follows the same pattern with OnLeaderboardsClick.
	/// </summary>
	bool _pressedACHButton;
	public bool PressedACHButton
	{
		get { return _pressedACHButton; }
		set { _pressedACHButton = value; }
	}
	
	bool _pressedLBButton;
	public bool PressedLBButton
	{
		get { return _pressedLBButton; }
		set { _pressedLBButton = value; }
	}
	
	/// <summary>
	/// Logs the click with the current and reached rounds. If no user is logged in it starts a
	/// Google Play Games login; otherwise it opens the achievements screen. In the login branch the
	/// list is not shown within this call.
	/// </summary>
	public void OnAchievementsClick()
	{
		print ("OnAchievementsClick");
		
		var evName = "OnAchievements";
		var evParams = new Dictionary<string, string>();
		evParams.Add("RoundId", Instance.RoundId.ToString());
		evParams.Add("ReachedRoundId", Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance().LogEvent(evName, evParams);
		
		PressedACHButton = true;

		if(GoogleGPGS.Instance().IsUserLoggedIn() == false)
		{
			GoogleGPGS.Instance().Login();
		}
		else
		{
			GoogleGPGS.Instance().ShowAchievements();
		}
	}
	
	/// <summary>
	/// Logs the click with both round ids and raises PressedLBButton. The leaderboards screen opens
	/// from here only when a user is already logged in.
	/// </summary>
	public void OnLeaderboardsClick()
	{
		var evName = "OnLeaderboards";
		var evParams = new Dictionary<string, string>();
		evParams.Add("RoundId", RoundId.ToString());
		evParams.Add("ReachedRoundId", ReachedRoundId.ToString());
		FlurryAnalytics.Instance().LogEvent(evName, evParams);
		
		PressedLBButton = true;
		
		if(GoogleGPGS.Instance().IsUserLoggedIn() == false)
		{
			GoogleGPGS.Instance().Login();
		}
		else
		{
			GoogleGPGS.Instance().Login();
			GoogleGPGS.Instance().ShowAllLeaderboards();
		}
	}

	/// <summary>
	/// Each enum count below is computed on first read and then cached. A cached zero means not yet
	/// counted, so an enum with no members would be recounted on every read.
	/// </summary>
	public static int NumChampions
	{
		get 
		{
			if(_numChampions == 0)
				_numChampions = Enum.GetValues( typeof(Const.Champion) ).Length;
			return _numChampions;
		}
	}
	static int _numChampions;

	public static int NumUpgradeParts
	{
		get 
		{
			if(_numUpgradeParts == 0)
				_numUpgradeParts = Enum.GetValues( typeof(Const.UpgradePart) ).Length;
			return _numUpgradeParts;
		}
	}
	static int _numUpgradeParts;
	
	public static int NumSpecialTypes
	{
		get 
		{
			if(_numSpecialTypes == 0)
				_numSpecialTypes = Enum.GetValues( typeof(Const.SpecialType) ).Length;
			return _numSpecialTypes;
		}
	}
	static int _numSpecialTypes;

	public static int NumAttackTypes
	{
		get 
		{
			if(_numAttackTypes == 0)
				_numAttackTypes = Enum.GetValues( typeof(Const.AttackType) ).Length-1;
			return _numAttackTypes;
		}
	}
	static int _numAttackTypes;

	public static int NumChargerTypes
	{
		get 
		{
			if(_numChargerTypes == 0)
				_numChargerTypes = Enum.GetValues( typeof(Const.ChargerType) ).Length;
			return _numChargerTypes;
		}
	}
	static int _numChargerTypes;

	public static int NumAvatarStatTypes
	{
		get 
		{
			if(_numAvatarStatTypes == 0)
				_numAvatarStatTypes = Enum.GetValues( typeof(Const.AvatarStatType) ).Length;
			return _numAvatarStatTypes;
		}
	}	
	static int _numAvatarStatTypes;
	
	public static int NumCapsuleRandomItemTypes
	{
		get 
		{
			if(_numCapsuleRandomItemTypes == 0)
				_numCapsuleRandomItemTypes = Enum.GetValues( typeof(Const.CapsuleRandomItemType) ).Length;
			return _numCapsuleRandomItemTypes;
		}
	}
	static int _numCapsuleRandomItemTypes;
		
	/// <summary>
	/// PlaySfx looks sounds up in this list by sfxType. The list is filled from the inspector.
	/// </summary>
	public List<GenericSfx> sfxList = new List<GenericSfx>();
	
	/// <summary>
	/// The stored difficulty. The Difficulty getter returns it only for rounds other than 0 to 4.
	/// </summary>
	Const.Difficulty _difficulty = Const.Difficulty.Easy;
	
	public Dictionary<Const.Champion, UnityEngine.Object> fighters = new Dictionary<Const.Champion, UnityEngine.Object>();
	
	/// <summary>
	/// Capsule machine state. The lock time is saved so that LoadPlayerPrefs can tell after a
	/// restart whether the wait has passed.
	/// </summary>
	ObscuredInt _capsuleMachineNumSpinsGlobal = 0;
	ObscuredInt _capsuleMachineNumSpins = 0;
	ObscuredBool _capsuleMachineLocked = false;
	DateTime _capsuleMachineLockedTime = Const.IdleTime;

	
	/// <summary>
	/// This and the two counts below are plain in-memory values that are never saved, so they are
	/// zero on every launch.
	/// </summary>
	int _missingDiamondsCount;
	public int MissingDiamondsCount
	{
		get{ return _missingDiamondsCount; }
		set{ _missingDiamondsCount = value; }
	}
	
	int _missingDiamondsForToyCount;
	public int MissingDiamondsForToyCount
	{
		get{ return _missingDiamondsForToyCount; }
		set{ _missingDiamondsForToyCount = value; }
	}
	
	int _missingCoinsForToyCount;
	public int MissingCoinsForToyCount
	{
		get{ return _missingCoinsForToyCount; }
		set{ _missingCoinsForToyCount = value; }
	}
	
	/// <summary>
	/// True while a match is running. Update hides the empty-battery box while it is set, and
	/// GetPlayerChampion and GetSelectedCharacterName branch on it through OnGame.
	/// </summary>
	bool bOnGame = false;
	public void SetOnGame(bool val)
	{
		bOnGame = val;
	}

	/// <summary>
	/// LoadPlayerPrefs sets this flag as its first step, so a second call returns at once. Refresh
	/// runs only once the flag is set.
	/// </summary>
	bool _loadedPlayerPrefs = false;
	
	public bool LoadedPlayerPrefs
	{
		get{ return _loadedPlayerPrefs; }
	}
	
	/// <summary>
	/// The first five rounds replace the stored difficulty with a fixed script: rounds 0, 1 and 4
	/// return SureWin, and rounds 2 and 3 return SureLose. With _difficulty at Hard, RoundId 3
	/// returns SureLose and RoundId 5 returns Hard. The setter only stores the value; it neither
	/// saves it nor checks the round.
	/// </summary>
	public Const.Difficulty Difficulty
	{
		get 
		{
			// show the game how it is supposed to work on the first games
			switch ((int)RoundId)
			{
			case 0:
			case 1:
				return Const.Difficulty.SureWin;
			case 2:
			case 3:
				return Const.Difficulty.SureLose;
			case 4: 
				return Const.Difficulty.SureWin;
			default:
				return _difficulty;
			}
		}
		set 
		{
			_difficulty = value;
		}
	}

	/// <summary>
	/// This method only logs. It neither loads nor blocks, so the caller still gets the in-memory
	/// default value.
	/// </summary>
	void CheckLoadedPrefs()
	{
		if(!_loadedPlayerPrefs)
		{
			Debug.LogError("THIS IS BAD!, Player Prefs have not been loaded yet... (wait until GlobalVars.Instance.LoadedPlayerPrefs is true)");
		}
	}

	// flag to know if bought samurai in round 4 and receive coins to buy mk
	bool _awardedCoinsToBuyMK = false;
	/// <summary>
	/// Only a true value is saved. Setting false changes memory alone, so a true saved earlier
	/// comes back on the next launch.
	/// </summary>
	public bool AwardedCoinsToBuyMK
	{
		get{ return _awardedCoinsToBuyMK; }
		set
		{
			_awardedCoinsToBuyMK = value;
			if(_awardedCoinsToBuyMK)
			{
				ObscuredPrefs.SetInt(Const.PlayerPrefs_AwardedCoinsToBuyMK, 1);
				ObscuredPrefs.Save();
			}
		}
	}
	
	/// <summary>
	/// Both spin counters save on every set, even when the value has not changed.
	/// </summary>
	public ObscuredInt CapsuleMachineNumSpinsGlobal
	{
		get{ return _capsuleMachineNumSpinsGlobal; }
		set
		{ 
			_capsuleMachineNumSpinsGlobal = value; 
			ObscuredPrefs.SetInt(Const.PlayerPrefs_CapsuleMachineNumSpinsGlobal, value);
			ObscuredPrefs.Save();
		}
	}
	
	public ObscuredInt CapsuleMachineNumSpins
	{
		get{ return _capsuleMachineNumSpins; }
		set
		{ 
			_capsuleMachineNumSpins = value;
			ObscuredPrefs.SetInt(Const.PlayerPrefs_CapsuleMachineNumSpins, value);
			ObscuredPrefs.Save();
		}
	}
	
	public ObscuredBool CapsuleMachineLocked
	{
		get{ return _capsuleMachineLocked; }
		set
		{
			_capsuleMachineLocked = value;
			// Locking records the current time, and saving that time is what keeps the lock across
			// restarts. Unlocking clears the time.
			if(_capsuleMachineLocked)
			{
				CapsuleMachineLockedTime = DateTime.Now;
			}
			else
				CapsuleMachineLockedTime = Const.IdleTime;
		}
	}
	
	public DateTime CapsuleMachineLockedTime
	{
		get{ return _capsuleMachineLockedTime; }
		set
		{ 
			_capsuleMachineLockedTime = value;
			ObscuredPrefs.SetString(Const.PlayerPrefs_CapsuleMachineLockedTime, value.ToString(CultureInfo.InvariantCulture));
			ObscuredPrefs.Save();
		}
	}
	
	int _numExtremeDifficultyPopups = 0;
	/// <summary>
	/// Saved on every set. LoadPlayerPrefs reads it back and uses 0 when no key exists.
	/// </summary>
	public int NumExtremeDifficultyPopups
	{
		get{ return _numExtremeDifficultyPopups; }
		set
		{
			_numExtremeDifficultyPopups = value;
			ObscuredPrefs.SetInt(Const.PlayerPrefs_NumExtremeDifficultyPopups, _numExtremeDifficultyPopups);
			ObscuredPrefs.Save();
		}
	}

	/// <summary>
	/// Each flag gets its own key, made of a prefix plus the enum member's name, so renaming a
	/// member leaves its saved flag under the old key.
	/// </summary>
	string GetPlayerPref_HasShownGestureTutorial(Const.GestureType type)
	{
		return Const.PlayerPrefs_HasShownGestureTutorialPrefix + type.ToString();
	}
	
	/// <summary>
	/// Flags are indexed by the enum's integer value, and the arrays are sized by the member count.
	/// This works only if members are numbered from 0 without gaps.
	/// </summary>
	public bool GetHasShownGestureTutorial(Const.GestureType type)
	{
		return _hasShownGestureTutorial[(int)type];
	}
	
	public void SetHasShownGestureTutorial(Const.GestureType type, bool value)
	{
		_hasShownGestureTutorial[(int)type] = value;
		var pref = GetPlayerPref_HasShownGestureTutorial(type);
		ObscuredPrefs.SetInt(pref, value == true ? 1 : 0);	
		ObscuredPrefs.Save();
	}
	
	bool[] _hasShownGestureTutorial = new bool[Enum.GetValues( typeof(Const.GestureType) ).Length];
	
	
	string GetPlayerPref_HasShownTimingMechanicsTutorial(Const.TimingMechanicType type)
	{
		return Const.PlayerPrefs_HasShownTimingMechanicsTutorialPrefix + type.ToString();
	}
	
	public bool GetHasShownTimingMechanicsTutorial(Const.TimingMechanicType type)
	{
		return _hasShownTimingMechanicsTutorial[(int)type];
	}
	
	public void SetHasShownTimingMechanicsTutorial(Const.TimingMechanicType type, bool value)
	{
		_hasShownTimingMechanicsTutorial[(int)type] = value;
		var pref = GetPlayerPref_HasShownTimingMechanicsTutorial(type);
		ObscuredPrefs.SetInt(pref, value == true ? 1 : 0);	
		ObscuredPrefs.Save();
	}
	
	bool[] _hasShownTimingMechanicsTutorial = new bool[Enum.GetValues( typeof(Const.TimingMechanicType) ).Length];
	
	string GetPlayerPref_HasShownMyToysTutorial(Const.Champion champion)
	{
		return Const.PlayerPrefs_HasShownMyToysTutorialPrefix + champion.ToString();
	}
	
	public bool GetHasShownMyToysTutorial(Const.Champion champion)
	{
		return _hasShownMyToysTutorial[(int)champion];
	}
	
	public void SetHasShownMyToysTutorial(Const.Champion champion, bool value)
	{
		_hasShownMyToysTutorial[(int)champion] = value;
		var pref = GetPlayerPref_HasShownMyToysTutorial(champion);
		ObscuredPrefs.SetInt(pref, value == true ? 1 : 0);	
		ObscuredPrefs.Save();
	}
	
	/// <summary>
	/// This array is sized by Const.NUM_MAX_CHAMPIONS, while the constructor and LoadPlayerPrefs
	/// write indices 0 to NumChampions - 1.
	/// </summary>
	bool[] _hasShownMyToysTutorial = new bool[Const.NUM_MAX_CHAMPIONS];
	
	string GetPlayerPref_ShownTextBox(Const.TextBoxType textBoxType)
	{
		return Const.PlayerPrefs_ShownTextBoxPrefix + textBoxType.ToString();
	}
	
	/// <summary>
	/// Text-box, tutorial-box and dialog flags can only be set, never cleared; each set stores 1
	/// and saves.
	/// </summary>
	public void SetShownTextBox(Const.TextBoxType textBoxType)
	{
		shownTextBox[(int)textBoxType] = true;
		var pref = GetPlayerPref_ShownTextBox(textBoxType);
		ObscuredPrefs.SetInt(pref, 1);
		ObscuredPrefs.Save();
	}
	
	public bool GetShownTextBox(Const.TextBoxType textBoxType)
	{
		return shownTextBox[(int)textBoxType];
	}
	
	bool[] shownTextBox = new bool[Enum.GetValues( typeof(Const.TextBoxType) ).Length];
	
	string GetPlayerPref_ShownTutorialBox(Const.TutorialType tutorialType)
	{
		return Const.PlayerPrefs_ShownTutorialBoxPrefix + tutorialType.ToString();
	}
	
	public void SetShownTutorialBox(Const.TutorialType tutorialType)
	{
		shownTutorialBox[(int)tutorialType] = true;
		var pref = GetPlayerPref_ShownTutorialBox(tutorialType);
		ObscuredPrefs.SetInt(pref, 1);
		ObscuredPrefs.Save();
	}
	
	public bool GetShownTutorialBox(Const.TutorialType tutorialType)
	{
		return shownTutorialBox[(int)tutorialType];
	}
	
	bool[] shownTutorialBox = new bool[Enum.GetValues( typeof(Const.TutorialType) ).Length];
	
	/// <summary>
	/// The current life of each champion, saved as a float. The constructor starts every entry at
	/// Const.FightersLife.
	/// </summary>
	float[] lifeBars = new float[NumChampions];
	
	string GetPlayerPref_LifeBar(Const.Champion champion)
	{
		return Const.PlayerPrefs_LifeBarPrefix + champion.ToString();
	}
	
	public void SetLifeBar(Const.Champion champion, float life)
	{
		lifeBars[(int)champion] = life;
		var pref = GetPlayerPref_LifeBar(champion);
		ObscuredPrefs.SetFloat(pref, life);
		ObscuredPrefs.Save();
	}
	
	public float GetLifeBar(Const.Champion champion)
	{
		return lifeBars[(int)champion];
	}
	
	/// <summary>
	/// Writes and saves one key per champion, so one refill triggers NumChampions saves.
	/// </summary>
	public void RefillAllPlayers()
	{
		for(int i = 0; i < NumChampions; i++)
			SetLifeBar((Const.Champion)i, Const.FightersLife);
	}

	bool[] shownDialog = new bool[Enum.GetValues( typeof(Const.DialogType) ).Length];
	
	string GetPlayerPref_ShownDialog(Const.DialogType dialogType)
	{
		return Const.PlayerPref_ShownDialogPrefix + dialogType.ToString();
	}
	
	public void SetShownDialog(Const.DialogType dialogType)
	{
		shownDialog[(int)dialogType] = true;
		var pref = GetPlayerPref_ShownDialog(dialogType);
		ObscuredPrefs.SetInt(pref, 1);
		ObscuredPrefs.Save();
	}
	
	public bool GetShownDialog(Const.DialogType dialogType)
	{
		return shownDialog[(int)dialogType];
	}
	
	/// <summary>
	/// One entry per round, up to Const.NUM_ROUNDS, so roundId must stay below that count.
	/// </summary>
	int[] stars = new int[Const.NUM_ROUNDS];
	string GetPlayerPref_Stars(int roundId)
	{
		return Const.PlayerPref_StarsPrefix + roundId.ToString();
	}
	
	/// <summary>
	/// Stores the stars for a round. When a Game Center user is logged in, it also steps the
	/// matching star counter, whose setter reports to Google Play Games if that user is logged in
	/// there too. A count outside 1 to 3 only prints a message and is still stored. Every call
	/// steps a counter, so earning 2 stars on the same round twice adds 2 to NumStars2.
	/// </summary>
	public void SetStars(int roundId, int numStars)
	{
		if(GameCenter.Instance.IsUserLoggedIn())
		{
			switch(numStars)
			{
			case 1: NumStars1++; break;
			case 2: NumStars2++; break;
			case 3: NumStars3++; break;
			default: print("invalid numStars " + numStars); break;
			}
		}
		
		stars[roundId] = numStars;
		var pref = GetPlayerPref_Stars(roundId);
		ObscuredPrefs.SetInt(pref, numStars);
		ObscuredPrefs.Save();
	}
	
	/// <summary>
	/// A negative id reads as 0 stars.
	/// </summary>
	public int GetStars(int roundId)
	{
		if(roundId < 0) return 0;
		return stars[roundId];
	}

	/// <summary>
	/// The equipped reskin per champion, keyed by its display name from Const.ChampionNames; the
	/// saved pref key uses the enum name instead.
	/// </summary>
	Dictionary<string, int> equippedReskin = new Dictionary<string, int>();
	/// <summary>
	/// Ownership is keyed by the reskin's name, so renaming a reskin changes its key and its saved
	/// ownership is no longer found.
	/// </summary>
	public string GetReskinPlayerPrefStr(Const.Champion champion, ReskinInfo reskinInfo)
	{
		return Const.PlayerPrefs_OwnedReskinsPrefix + champion.ToString() + "_" + reskinInfo.name;
	}

	string GetPlayerPref_EquippedReskin(Const.Champion champion)
	{
		return Const.PlayerPrefs_EquippedReskinPrefix + champion.ToString();
	}
	
	/// <summary>
	/// The constructor seeds an entry for every champion, so the update branch, which also saves,
	/// is the one normally taken.
	/// </summary>
	public void SetEquippedReskin(Const.Champion champion, int selectedReskinId)
	{
		if(equippedReskin.ContainsKey(Const.ChampionNames[(int)champion]) == false)
		{
			equippedReskin.Add(Const.ChampionNames[(int)champion], selectedReskinId);
		}
		else
		{
			equippedReskin[Const.ChampionNames[(int)champion]] = selectedReskinId;
			var pref = GetPlayerPref_EquippedReskin(champion);
			ObscuredPrefs.SetInt(pref, selectedReskinId);
			ObscuredPrefs.Save();
		}
	}
	
	/// <summary>
	/// Returns 0 for a champion with no entry. Before loading, it returns the constructor's 0 and
	/// logs an error.
	/// </summary>
	public int GetEquippedReskin(Const.Champion champion)
	{
		CheckLoadedPrefs();
		if(equippedReskin.ContainsKey(Const.ChampionNames[(int)champion]) == false)
		{
			return 0;
		}
		return equippedReskin[Const.ChampionNames[(int)champion]];
	}
	
	/// <summary>
	/// Marks the reskin owned and steps the suits counter; currency is not touched here.
	/// </summary>
	public void BuyReskin(Const.Champion champion, ReskinInfo reskinInfo)
	{
		NumBuySuits++;
		var pref = GetReskinPlayerPrefStr(champion, reskinInfo);
		ObscuredPrefs.SetInt(pref, 1);
		ObscuredPrefs.Save();
	}
	
	public bool IsReskinOwned(Const.Champion champion, ReskinInfo reskinInfo)
	{
		if(reskinInfo.priceCoins == 0 && reskinInfo.priceDiamonds == 0)
		{
			// return true always for the default reskin
			return true;
		}
		// A missing key reads as 0, so a paid reskin counts as owned only after BuyReskin has
		// stored 1.
		return ObscuredPrefs.GetInt(GetReskinPlayerPrefStr(champion, reskinInfo))==1;
	}
#region
	string GetPlayerPref_OwnedToyPieces(Const.Champion champion, int toyPiecesId)
	{
		return Const.PlayerPrefs_OwnedToyPiecesPrefix + champion.ToString() + "_" + toyPiecesId.ToString();
	}
	
	public void SetOwnedToyPieces(Const.Champion champion, int toyPiecesId)
	{
		ownedToyPieces[(int)champion, toyPiecesId] = true;
		var pref = GetPlayerPref_OwnedToyPieces(champion, toyPiecesId);
		ObscuredPrefs.SetInt(pref, 1);
		ObscuredPrefs.Save();
	}
	
	public bool GetOwnedToyPieces(Const.Champion champion, int toyPiecesId)
	{
		return ownedToyPieces[(int)champion, toyPiecesId];
	}

	int GetNumPieces(Const.Champion champion)
	{
		return MaxToyPieces;
	}
	
	/// <summary>
	/// Counts owned slots out of MaxToyPieces and clamps the result to 0..1; for example, 6 of 15
	/// owned gives 0.4.
	/// </summary>
	public float GetOwnedPercentage(Const.Champion champion)
	{
		var numPieces = GetNumPieces(champion);
		var ownedPieces = 0;
		for(var i = 0; i < numPieces; i++)
		{
			if(ownedToyPieces[(int)champion, i] == true)
				ownedPieces++;
		}
		
		float pct = (float)ownedPieces / numPieces;
		pct = Mathf.Clamp01(pct);
		return pct;
	}
	
	bool[,] ownedToyPieces = new bool[NumChampions, MaxToyPieces]; 
#endregion	
	string GetPlayerPref_ToyBuilt(Const.Champion champion)
	{
		return Const.PlayerPrefs_ToyBuiltPrefix + champion.ToString();
	}

	/// <summary>
	/// Only the constructor and LoadPlayerPrefs write these flags.
	/// </summary>
	public bool IsToyBuilt(Const.Champion champion)
	{
		return isToyBuilt[(int)champion];
	}
	
	bool[] isToyBuilt = new bool[NumChampions];
	
	string GetPlayerPref_EquippedSpecials(Const.Champion champion, Const.SpecialType specialType)
	{
		return Const.PlayerPrefs_EquippedSpecialsPrefix + champion.ToString() + "_" + specialType.ToString();
	}
	
	public void SetEquippedSpecials(Const.Champion champion, Const.SpecialType specialType, bool bEquipped)
	{
		equippedSpecials[(int)champion, (int)specialType] = bEquipped;
		var pref = GetPlayerPref_EquippedSpecials(champion, specialType);
		ObscuredPrefs.SetInt(pref, bEquipped ? 1 : 0);
		ObscuredPrefs.Save();
	}
	
	/// <summary>
	/// On the round given by Const.FreeSpecialAttacksRoundId, every special reads as equipped,
	/// whatever is stored.
	/// </summary>
	public bool GetEquippedSpecials(Const.Champion champion, Const.SpecialType specialType)
	{
		if((int)RoundId == Const.FreeSpecialAttacksRoundId)
			return true;
		return equippedSpecials[(int)champion, (int)specialType];
	}
	
	bool[,] equippedSpecials = new bool[NumChampions, NumSpecialTypes];
	
	/// <summary>
	/// Holds every UpgradeData entry. The loader and the stat methods search it by champion, part
	/// and level.
	/// </summary>
	[SerializeField] List<UpgradeData> upgradesList = new List<UpgradeData>();
	
	public List<UpgradeData> UpgradesList
	{
		get{ return upgradesList; }
	}

	string GetPlayerPref_UpgradePartsLvl(Const.Champion champion, Const.UpgradePart upgradePart)
	{
		return Const.PlayerPrefs_UpgradePartsLvlPrefix + champion.ToString() + "_" + upgradePart.ToString();
	}
	
	/// <summary>
	/// Levels are saved as strings, and LoadPlayerPrefs parses them back with int.Parse.
	/// </summary>
	public void SetUpgradePartLvl(Const.Champion champion, Const.UpgradePart upgradePart, int  lvl)
	{
		upgradePartsLvl[(int)champion, (int)upgradePart] = lvl;
		var pref = GetPlayerPref_UpgradePartsLvl(champion, upgradePart);
		ObscuredPrefs.SetString(pref, lvl.ToString());
		ObscuredPrefs.Save();
	}

	public int GetUpgradePartLvl(Const.Champion champion, Const.UpgradePart upgradePart)
	{
		return upgradePartsLvl[(int)champion, (int)upgradePart];
	}
	
	int[,] upgradePartsLvl = new int[NumChampions, NumUpgradeParts];
	
	string GetPlayerPref_UpgradePartsPurchaseTime(Const.Champion champion, Const.UpgradePart upgradePart)
	{
		return Const.PlayerPref_UpgradePartsPurchaseTimePrefix + champion.ToString() + "_" + upgradePart.ToString();
	}
	
	/// <summary>
	/// A purchase time other than Const.IdleTime marks a pending delivery; LoadPlayerPrefs then
	/// puts the next level back on the delivery list.
	/// </summary>
	public void SetUpgradePartPurchaseTime(UpgradeData uData, DateTime purchaseTime)
	{
		upgradePartsPurchaseTime[(int)uData.champion, (int)uData.upgradePart] = purchaseTime;
		var pref = GetPlayerPref_UpgradePartsPurchaseTime(uData.champion, uData.upgradePart);
		ObscuredPrefs.SetString(pref, purchaseTime.ToString(CultureInfo.InvariantCulture));
		ObscuredPrefs.Save();
	}

	public DateTime GetUpgradePartPurchaseTime(UpgradeData uData)
	{
		return upgradePartsPurchaseTime[(int)uData.champion, (int)uData.upgradePart];
	}
	
	DateTime[,] upgradePartsPurchaseTime = new DateTime[NumChampions, NumUpgradeParts];


	OpponentLadder _opponentLadder;
	/// <summary>
	/// Fetched from OpponentLadder.Instance on first read and kept. A null result is looked up
	/// again on the next read.
	/// </summary>
	public OpponentLadder Ladder
	{
		get{ 
			if(_opponentLadder == null) 
			{
				_opponentLadder = OpponentLadder.Instance;
			}
			return _opponentLadder; 
		}
	}
	
	/// <summary>
	/// Takes the ladder's stat for the current opponent and scales it by the current difficulty
	/// through ApplySkillMultiplier.
	/// </summary>
	public ObscuredFloat GetOpponentStat(Const.AvatarStatType avatarStatType)
	{
		int stat = Ladder.stats[(int)avatarStatType].amount;
		ApplySkillMultiplier(ref stat);
		return (ObscuredFloat)stat;
	}
	
	/// <summary>
	/// Multiplies by one constant per difficulty and truncates to int; for example, 37 times 1.5 is
	/// 55.5, stored as 55. An unknown difficulty logs an error and leaves the value unchanged.
	/// </summary>
	void ApplySkillMultiplier(ref int stat)
	{
		switch(Difficulty)
		{
		case Const.Difficulty.SureWin:
			stat = (int)(stat * Const.DiffPRMultiplier01_SureLose);
			break;
		case Const.Difficulty.Easy:
			stat = (int)(stat * Const.DiffPRMultiplier02_Easy);
			break;
		case Const.Difficulty.Medium:
			stat = (int)(stat * Const.DiffPRMultiplier03_Medium);
			break;
		case Const.Difficulty.Hard:
			stat = (int)(stat * Const.DiffPRMultiplier04_Hard);
			break;
		case Const.Difficulty.Extreme:
			stat = (int)(stat * Const.DiffPRMultiplier05_Extreme);
			break;
		case Const.Difficulty.SureLose:
			stat = (int)(stat * Const.DiffPRMultiplier06_SureLose);
			break;
		default:
			Debug.LogError("unkown difficulty " + Difficulty);
			break;
		}
	}
	
	/// <summary>
	/// Returns the card of the ladder's champion at index 0. If that champion has no ToyBoxData,
	/// the member access throws.
	/// </summary>
	public Texture2D GetOpponentCard()
	{
		return GetTBDataByChampion(Ladder.GetChampion(0)).cardTexture as Texture2D;
	}
	
	public Texture2D GetPlayerCard()
	{
		return GetTBDataByChampion(GetPlayerChampion()).cardTexture as Texture2D;
	}
	
	/// <summary>
	/// In rounds 0 to 2 the player is the Spartan, unless a match is running with a selected toy
	/// other than the default. Later rounds use the selected toy, or the default champion when
	/// nothing is selected.
	/// </summary>
	public Const.Champion GetPlayerChampion()
	{
		switch((int)RoundId)
		{
		case 0:
		case 1:
		case 2:
			if(OnGame() && SelectedTBData && SelectedTBData.champion != Const.DefaultChampion)
			{
				return SelectedTBData.champion;
			}
			else
				return Const.Champion.Spartan;
		default: return SelectedTBData ? SelectedTBData.champion : Const.DefaultChampion;
		}		
	}
	
	ToyBoxData selectedTBData;
	/// <summary>
	/// Setting a value also calls OnCharacterChanged on the energy banner, when one exists.
	/// </summary>
	public ToyBoxData SelectedTBData
	{
		get{ return selectedTBData; }
		set 
		{ 
			selectedTBData = value; 
			if(EnergyBannerListener.Instance)
				EnergyBannerListener.Instance.OnCharacterChanged();			
		}
	}
	
	/// <summary>
	/// A champion with no ToyBoxData is ignored, and the current selection stays.
	/// </summary>
	public void SetSelectedTBDataByChampion(Const.Champion champion)
	{
		var data = GetTBDataByChampion(champion);
		if(data != null)
		{
			SelectedTBData = data;
		}
	}

	/// <summary>
	/// A linear search of TBDataList that returns null when no entry matches.
	/// </summary>
	public ToyBoxData GetTBDataByChampion(Const.Champion champion)
	{
		return TBDataList.Find(i => i.champion == champion);
	}

	string GetPlayerPref_TBIsPurchased(Const.Champion champion)
	{
		return Const.PlayerPrefs_TBIsPurchasedPrefix + champion.ToString();
	}
	
	bool[] tbIsPurchased = new bool[NumChampions];
	
	/// <summary>
	/// On Const.FreeSwitcherRound, the two free switcher characters read as purchased without being
	/// saved as purchased.
	/// </summary>
	public bool GetTBIsPurchased(Const.Champion champion)
	{
		if ((int)RoundId == Const.FreeSwitcherRound
		    && (champion == Const.FreeSwitcherCharacter01 || champion == Const.FreeSwitcherCharacter02))
			return true;
		
		return tbIsPurchased[(int)champion];
	}
	
	/// <summary>
	/// Walks the champions in enum order, so the list keeps that order and includes the free
	/// switcher toys on their round.
	/// </summary>
	public List<ToyBoxData> GetPurchasedList()
	{
		var purchased = new List<ToyBoxData>();
		for(int i = 0; i < NumChampions; i++)
		{
			var toyIsPurchased = GetTBIsPurchased((Const.Champion)i);
			if(toyIsPurchased)
				purchased.Add(GetTBDataByChampion((Const.Champion)i));
		}
		return purchased;
	}

	
	/// <summary>
	/// LoadPlayerPrefs needs this list filled to rebuild pending toy deliveries, and Awake needs it
	/// to select the default toy.
	/// </summary>
	public List<ToyBoxData> TBDataList = new List<ToyBoxData>();

	string GetPlayerPref_ToyBoxPurchaseTime(Const.Champion champion)
	{
		return Const.PlayerPref_ToyBoxPurchaseTimePrefix + champion.ToString();
	}
	
	/// <summary>
	/// Uses the same scheme as upgrades: a time other than Const.IdleTime marks a toy still waiting
	/// for delivery.
	/// </summary>
	public void SetTBPurchaseTime(ToyBoxData tbData, DateTime purchaseTime)
	{
		tbPurchaseTime[(int)tbData.champion] = purchaseTime;
		var pref = GetPlayerPref_ToyBoxPurchaseTime(tbData.champion);
		ObscuredPrefs.SetString(pref, purchaseTime.ToString(CultureInfo.InvariantCulture));
		ObscuredPrefs.Save();
	}
	
	public DateTime GetTBPurchaseTime(ToyBoxData tbData)
	{
		return tbPurchaseTime[(int)tbData.champion];
	}
	
	DateTime[] tbPurchaseTime = new DateTime[NumChampions];


	bool _FBLiked = false;
	/// <summary>
	/// OnCheckIfPageLikedCallback sets this to true when the page is liked. It is saved on every
	/// set.
	/// </summary>
	public bool FBLiked
	{
		get{ return _FBLiked; }
		set
		{
			_FBLiked = value;
			ObscuredPrefs.SetInt(Const.PlayerPrefs_FBLiked, value ? 1 : 0);
			ObscuredPrefs.Save();
		}
	}

	DateTime _FBPostLastTime = Const.IdleTime;
	public DateTime FBPostLastTime
	{
		get{ return _FBPostLastTime; }
		set
		{
			_FBPostLastTime = value; 
			ObscuredPrefs.SetString(Const.PlayerPrefs_FBPostLastTime, value.ToString(CultureInfo.InvariantCulture));
			ObscuredPrefs.Save();
		}
	}

	DateTime _TWPostLastTime = Const.IdleTime;
	public DateTime TWPostLastTime
	{
		get{ return _TWPostLastTime; }
		set
		{
			_TWPostLastTime = value; 
			ObscuredPrefs.SetString(Const.PlayerPrefs_TWPostLastTime, value.ToString(CultureInfo.InvariantCulture));
			ObscuredPrefs.Save();
		}
	}
	
	/// <summary>
	/// True once more than Const.TWRePostWaitTime seconds have passed since the last post. With a
	/// wait of 3600 s, a post made 3500 s ago gives false and one made 3700 s ago gives true.
	/// CanPostFB does the same with the Facebook values.
	/// </summary>
	public bool CanPostTW()
	{
		var timeLastPost = TWPostLastTime;
		var curTime = CurrentTime;
		double secsLastPost = (curTime-timeLastPost).TotalSeconds;
		return secsLastPost > (int)Const.TWRePostWaitTime;
	}
	
	public bool CanPostFB()
	{
		var timeLastPost = FBPostLastTime;
		var curTime = CurrentTime;
		double secsLastPost = (curTime-timeLastPost).TotalSeconds;
		return secsLastPost > (int)Const.FBRePostWaitTime;
	}
	
	/// <summary>
	/// -1 means not yet initialised. The constructor replaces it with Const.EnergyMaxBars, and
	/// LoadPlayerPrefs replaces it with the saved count when one exists.
	/// </summary>
	int _energyBarsCount = -1;
	
	/// <summary>
	/// Read-only in effect: the setter only logs, so every change of energy goes through AddBars
	/// and RemoveBars.
	/// </summary>
	public int EnergyBarsCount
	{
		get
		{
			return _energyBarsCount;
		}
		set
		{	
			Debug.LogError("DONT Set EnergyBarsCount directly, use AddBars and RemoveBars methods instead");
		}
	}
	
	/// <summary>
	/// The start of the current refill wait; Const.IdleTime means no refill is running.
	/// </summary>
	DateTime _energyUsedTime = Const.IdleTime;
	public DateTime EnergyUsedTime
	{
		get
		{
			return _energyUsedTime;
		}
		set
		{
			_energyUsedTime = value; 
			ObscuredPrefs.SetString(Const.PlayerPrefs_EnergyUsedTime, value.ToString(CultureInfo.InvariantCulture));
			ObscuredPrefs.Save();
		}
	}

	/// <summary>
	/// ObscuredInt keeps the balances encrypted in memory. Only Coins and Diamonds are handled by
	/// the methods below.
	/// </summary>
	ObscuredInt[] Currency = new ObscuredInt[Enum.GetValues( typeof(Const.CurrencyType) ).Length];
	public int GetCurrency(Const.CurrencyType currencyType)
	{
		switch(currencyType)
		{
		case Const.CurrencyType.Diamonds:
			return (int)Currency[(int)currencyType];
		case Const.CurrencyType.Coins:
			return (int)Currency[(int)currencyType];
		default:
			Debug.LogError("currency not implemented");
			return 0;
		}
	}
	
	/// <summary>
	/// Plays the purchase sound for the currency, then adds the amount through SetCurrency, which
	/// saves.
	/// </summary>
	public void CreditBalance(Const.CurrencyType currencyType, int amount)
	{
		switch(currencyType)
		{
		case Const.CurrencyType.Diamonds:
			PlaySfx(Const.SfxType.BuyWithDiamonds);
			Instance.SetCurrency(currencyType, Instance.GetCurrency(currencyType) + amount);
			break;
		case Const.CurrencyType.Coins:
			PlaySfx(Const.SfxType.BuyWithCoins);
			Instance.SetCurrency(currencyType, Instance.GetCurrency(currencyType) + amount);
			break;
		default:
			Debug.LogError("currency not implemented");
			break;
		}
	}
	
	/// <summary>
	/// Subtracts the amount as given, plays the same sounds as a credit, and saves through
	/// SetCurrency.
	/// </summary>
	public void DebitBalance(Const.CurrencyType currencyType, int amount)
	{
		switch(currencyType)
		{
		case Const.CurrencyType.Diamonds:
			PlaySfx(Const.SfxType.BuyWithDiamonds);
			Instance.SetCurrency(currencyType, Instance.GetCurrency(currencyType) - amount);
			break;
		case Const.CurrencyType.Coins:
			PlaySfx(Const.SfxType.BuyWithCoins);
			Instance.SetCurrency(currencyType, Instance.GetCurrency(currencyType) - amount);
			break;
		default:
			Debug.LogError("currency not implemented");
			break;
		}
	}

	/// <summary>
	/// Other currency types are stored in memory but not saved, and they log an error.
	/// </summary>
	public void SetCurrency(Const.CurrencyType currencyType, int val)
	{
		Currency[(int)currencyType] = val;
		switch(currencyType)
		{
		case Const.CurrencyType.Coins:
			ObscuredPrefs.SetInt(Const.PlayerPrefs_Coins, val);
			ObscuredPrefs.Save();
			break;
		case Const.CurrencyType.Diamonds:
			ObscuredPrefs.SetInt(Const.PlayerPrefs_Diamonds, val);
			ObscuredPrefs.Save();
			break;
		default:
			Debug.LogError("currency type not implemented " + currencyType.ToString());
			break;
		}
	}
	
	/// <summary>
	/// Looks the clip up by type and plays it once on the AudioSource taken in Awake. Before Awake,
	/// or without an AudioSource, nothing plays.
	/// </summary>
	private void PlaySfx(Const.SfxType sfxType)
	{
		var sfx = sfxList.Find(i => i.sfxType == sfxType);
		if(audioSrc)
		{
			audioSrc.PlayOneShot(sfx.audioClip);
		}
	}
	
	bool _settingsMusic = true;
	public bool SettingsMusic
	{
		get{ return _settingsMusic; }
		set
		{
			_settingsMusic = value;
			UpdateMusicVolume();
			ObscuredPrefs.SetInt(Const.PlayerPrefs_Settings_Music, value == true ? 1 : 0);
			ObscuredPrefs.Save();
		}
	}
	
	/// <summary>
	/// Skipped when no MusicMgr exists. LoadPlayerPrefs calls it again after reading the saved
	/// setting.
	/// </summary>
	private void UpdateMusicVolume()
	{
		if(MusicMgr.Instance)
		{
			MusicMgr.Instance.Mute(!_settingsMusic);
		}
	}

	bool _settingsSoundFx = true;
	public bool SettingsSoundFx
	{
		get{ return _settingsSoundFx; }
		set
		{
			_settingsSoundFx = value;
			UpdateSfxVolume();
			ObscuredPrefs.SetInt(Const.PlayerPrefs_Settings_SoundFx, value == true ? 1 : 0);
			ObscuredPrefs.Save();
		}
	}
	
	/// <summary>
	/// AudioListener.volume is Unity's global volume, so this setting scales all audio, music
	/// included.
	/// </summary>
	private void UpdateSfxVolume()
	{
		AudioListener.volume = _settingsSoundFx ? 1f : 0f;
	}
	
	bool _settingsNotifications = true;
	public bool SettingsNotifications
	{
		get{ return _settingsNotifications; }
		set
		{
			_settingsNotifications = value;
			UpdateNotifications();
			ObscuredPrefs.SetInt(Const.PlayerPrefs_Settings_Notifications, value == true ? 1 : 0);
			ObscuredPrefs.Save();
		}
	}
	
	/// <summary>
	/// Turning notifications off cancels every scheduled local notification; turning them on
	/// schedules nothing.
	/// </summary>
	private void UpdateNotifications()
	{
		if(!_settingsNotifications)
			NotificationServices.CancelAllLocalNotifications();
	}

	int _gamesEnded = 0;
	public int GamesEnded
	{
		get{ return _gamesEnded; }
		set
		{
			_gamesEnded = value;
			ObscuredPrefs.SetInt(Const.PlayerPrefs_GamesEnded, value);
			ObscuredPrefs.Save();
		}
	}

	/// <summary>
	/// Counts rounds after the tutorial nodes. With Const.TutorialNodesCount at 3 and
	/// ReachedRoundId at 5, this gives 3. ProgressionSelectedRound and SelectedRound do the same
	/// with RoundId.
	/// </summary>
	public int ProgressionReachedRound
	{
		get{ return (int)ReachedRoundId - (Const.TutorialNodesCount-1); }
	}
	
	public int ProgressionSelectedRound
	{
		get{ return (int)RoundId - (Const.TutorialNodesCount-1); }
	}
	
	ObscuredInt _roundId = 0;
	/// <summary>
	/// Raises ReachedRoundId when the new round is beyond it, saves, and logs an analytics event on
	/// every set.
	/// </summary>
	public ObscuredInt RoundId
	{
		get{ return _roundId; }
		set
		{
			_roundId = value;
			if(ReachedRoundId < _roundId)
				ReachedRoundId = _roundId;
			ObscuredPrefs.SetInt(Const.PlayerPrefs_RoundId, _roundId);
			ObscuredPrefs.Save();
			
			var evName = "GlobalVars-RoundId";
			var evParams = new Dictionary<string, string>();
			evParams.Add("RoundId", RoundId.ToString());
			FlurryAnalytics.Instance().LogEvent(evName, evParams);
		}
	}
	ObscuredInt _reachedRoundId = 0;
	/// <summary>
	/// The value is capped at the last ladder index, and capping also moves RoundId there. The
	/// nested RoundId set does not recurse, because ReachedRoundId already equals the new round.
	/// For example, with a 40-round ladder, setting 45 stores 39 and sets RoundId to 39.
	/// </summary>
	public ObscuredInt ReachedRoundId
	{
		get{ return _reachedRoundId; }
		set
		{
			_reachedRoundId = value;
			if(_reachedRoundId > Ladder.Length-1)
			{
				_reachedRoundId = Ladder.Length-1;
				RoundId = _reachedRoundId;
				print("reached last round in the Ladder " + Ladder.Length);
			}
			ObscuredPrefs.SetInt(Const.PlayerPrefs_ReachedRoundId, _reachedRoundId);
			ObscuredPrefs.Save();
			
			var evName = "GlobalVars-ReachedRoundId";
			var evParams = new Dictionary<string, string>();
			evParams.Add("ReachedRoundId", ReachedRoundId.ToString());
			FlurryAnalytics.Instance().LogEvent(evName, evParams);
		}
	}
	
	public int SelectedRound
	{
		get{ return (int)RoundId - (Const.TutorialNodesCount-1); }
	}
	
	public ObscuredInt GetNumRounds()
	{
		return Ladder.Length;
	}
	
	/// <summary>
	/// RoundId divided by the ladder length, clamped to 0..1; for example, round 10 of 40 gives
	/// 0.25.
	/// </summary>
	public ObscuredFloat GetRoundsProgress()
	{
		ObscuredFloat progress = (float)(int)RoundId / (float)(int)GetNumRounds();
		progress = Mathf.Clamp01(progress);
		return progress;
	}

	int _level = 1;
	public int Level
	{
		get{ return _level; }
		set
		{
			_level = value;
			ObscuredPrefs.SetInt(Const.PlayerPrefs_Level, value);
			ObscuredPrefs.Save();
		}
	}

	float _levelProgress = 0;
	public float LevelProgress
	{
		get{ return _levelProgress; }
		set
		{
			_levelProgress = value;
			ObscuredPrefs.SetFloat(Const.PlayerPrefs_LevelProgress, value);
			ObscuredPrefs.Save();
		}
	}

	/// <summary>
	/// True while fewer games than Const.NumGamesToShowTutorialPopups have ended.
	/// </summary>
	public bool ShowTutorialPopups()
	{
		return GamesEnded < Const.NumGamesToShowTutorialPopups;
	}
	
	/// <summary>
	/// Reads the local device clock; every elapsed-time check in this class uses it.
	/// </summary>
	public DateTime CurrentTime
	{
		get
		{
			return DateTime.Now;
		}
	}
	
	int _attackPattern = 0;
	public int AttackPattern
	{
		get{ return _attackPattern; }
		set{ _attackPattern = value; }
	}
	
	static GlobalVars _instance;
	/// <summary>
	/// Null until Awake runs on the component.
	/// </summary>
	public static GlobalVars Instance
	{
		get{ 
			return _instance; 
		}
	}
	
	/// <summary>
	/// The crypto key is set here, before anything is read from ObscuredPrefs; saved values are
	/// read later, in the second Update. Selecting the default toy here needs TBDataList already
	/// filled from the inspector.
	/// </summary>
	void Awake()
	{
		_instance = this;
		ObscuredPrefs.SetNewCryptoKey(encryptionKey);
		DontDestroyOnLoad(gameObject);
		
		SetSelectedTBDataByChampion(Const.DefaultChampion);
		audioSrc = GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// Awake passes this to ObscuredPrefs, so every stored value is encrypted with it. As a
	/// serialized field, the inspector value wins over this initializer.
	/// </summary>
	public string encryptionKey = "change me!";
	
	/// <summary>
	/// Runs when Unity creates the component, after the field initializers have sized the arrays
	/// and before Awake. It sets the defaults, and LoadPlayerPrefs overwrites only the values whose
	/// keys exist, so a first launch keeps these.
	/// </summary>
	GlobalVars()
	{	
		if(_energyBarsCount == -1)
		{
			InitEnergyBarsCount((int)Const.EnergyMaxBars);
		}
		
		// player prefs default
		for(int i = 0; i < NumChampions; i++)
		{
			for(int j = 0; j < NumUpgradeParts; j++)
			{
				upgradePartsLvl[i, j] = 0;
				upgradePartsPurchaseTime[i, j] = Const.IdleTime;
			}
			for(int j = 0; j < NumSpecialTypes; j++)
			{
				equippedSpecials[i, j] = false;
			}
			for(int j = 0; j < MaxToyPieces; j++)
			{
				ownedToyPieces[i, j] = false;
			}
			isToyBuilt[i] = false;
			equippedReskin[Const.ChampionNames[i]] = 0;
			
			tbIsPurchased[i] = false;
			tbPurchaseTime[i] = Const.IdleTime;
			
			lifeBars[i] = Const.FightersLife;
			_hasShownMyToysTutorial[i] = false;
		}
		
		for(int i = 0; i < Enum.GetValues( typeof(Const.TimingMechanicType) ).Length; i++)
		{
			_hasShownTimingMechanicsTutorial[i] = false;
		}
		
		for(int i = 0; i < Enum.GetValues( typeof(Const.GestureType) ).Length; i++)
		{
			_hasShownGestureTutorial[i] = false;
		}
		
		for(int i = 0; i < Enum.GetValues( typeof(Const.DialogType) ).Length; i++)
		{
			shownDialog[i] = false;
		}

		for(int i = 0; i < Enum.GetValues( typeof(Const.TextBoxType) ).Length; i++)
		{
			shownTextBox[i] = false;
		}
		
		for(int i = 0; i < Enum.GetValues( typeof(Const.TutorialType) ).Length; i++)
		{
			shownTutorialBox[i] = false;
		}
		
		for(int i = 0; i < Const.NUM_ROUNDS; i++)
		{
			stars[i] = 0;
		}
		
		for(int i = 0; i < Enum.GetValues( typeof(Const.CurrencyType) ).Length; i++)
		{
			Currency[i] = 0;
		}
	}
	
	/// <summary>
	/// Writes the backing fields directly and skips the setters, so loading neither reports
	/// achievement steps nor saves again.
	/// </summary>
	void LoadAchievementsValues()
	{
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AchStars1))
			_numStars1 = ObscuredPrefs.GetInt(Const.PlayerPrefs_AchStars1);
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AchStars2))
			_numStars2 = ObscuredPrefs.GetInt(Const.PlayerPrefs_AchStars2);
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AchStars3))
			_numStars3 = ObscuredPrefs.GetInt(Const.PlayerPrefs_AchStars3);
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AchMovesCombos))
			_numMovesCombos = ObscuredPrefs.GetInt(Const.PlayerPrefs_AchMovesCombos);
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AchMovesPerfects))
			_numMovesPerfects = ObscuredPrefs.GetInt(Const.PlayerPrefs_AchMovesPerfects);
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AchMovesSpecials))
			_numMovesSpecials = ObscuredPrefs.GetInt(Const.PlayerPrefs_AchMovesSpecials);
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AchBonusPerfectDefense))
			_numBonusPerfectDefense = ObscuredPrefs.GetInt(Const.PlayerPrefs_AchBonusPerfectDefense);
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AchBonusFirstHit))
			_numBonusFirstHit = ObscuredPrefs.GetInt(Const.PlayerPrefs_AchBonusFirstHit);
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AchBonusTime))
			_numBonusTime = ObscuredPrefs.GetInt(Const.PlayerPrefs_AchBonusTime);
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AchBonusLose))
			_numBonusLose = ObscuredPrefs.GetInt(Const.PlayerPrefs_AchBonusLose);
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AchBuyToys))
			_numBuyToys = ObscuredPrefs.GetInt(Const.PlayerPrefs_AchBuyToys);
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AchBuyPowerUps))
			_numBuyPowerUps = ObscuredPrefs.GetInt(Const.PlayerPrefs_AchBuyPowerUps);
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AchBuySuits))
			_numBuySuits = ObscuredPrefs.GetInt(Const.PlayerPrefs_AchBuySuits);
			
	}

	/// <summary>
	/// The flag is stored under the remove-ads SKU string from Billing; HasRemoveAds reads that key
	/// and needs a value above 0.
	/// </summary>
	public void RemoveAds()
	{
		ObscuredPrefs.SetInt((string)Billing.Instance.RemoveAdsSku, 1);
		ObscuredPrefs.Save();
	}
	
	public bool HasRemoveAds()
	{
		if (ObscuredPrefs.HasKey((string)Billing.Instance.RemoveAdsSku) == true
		    && ObscuredPrefs.GetInt((string)Billing.Instance.RemoveAdsSku) > 0)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Switches to the 10-bar battery, saves the choice and fills the battery to the new maximum;
	/// at 4 bars, AddBars adds 6 to reach 10.
	/// </summary>
	public void SetBigBar()
	{
		Const.EnergyMaxBars = 10;
		ObscuredPrefs.SetInt(Const.PlayerPrefs_BigBar, 10);
		ObscuredPrefs.Save();
		EnergyBarsController.Instance.SetBarType(BarType.Big);
		
		AddBars((int)Const.EnergyMaxBars - EnergyBarsCount);
	}

	/// <summary>
	/// Lowers the maximum to 6 without removing bars. A higher count stays until spent, and
	/// AddEnergyBar adds nothing while the count is at or above 6.
	/// </summary>
	public void SetSmallBar()
	{
		Const.EnergyMaxBars = 6;
		ObscuredPrefs.SetInt(Const.PlayerPrefs_BigBar, 6);
		ObscuredPrefs.Save();
		EnergyBarsController.Instance.SetBarType(BarType.Small);
	}
	
	/// <summary>
	/// Runs once; Update calls it from its second call onward. Const.EnergyMaxBars is restored
	/// before any energy value is used. TBDataList and UpgradesList must already be filled here for
	/// the delivery lists to be rebuilt.
	/// </summary>
	void LoadPlayerPrefs()
	{
		if(_loadedPlayerPrefs)
			return;
			
		_loadedPlayerPrefs = true;

		LoadAchievementsValues();

		// Only a saved 10 switches to the big battery; any other value keeps the current maximum.
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_BigBar) && ObscuredPrefs.GetInt(Const.PlayerPrefs_BigBar) == 10)
		{
			Const.EnergyMaxBars = 10;
		}

		// On a first launch, the starting diamonds come through CreditBalance, which also plays
		// the diamond sound, and the starting coins come through SetCurrency. Both save, so this
		// branch runs only once per install.
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_Diamonds))
			SetCurrency(Const.CurrencyType.Diamonds, ObscuredPrefs.GetInt(Const.PlayerPrefs_Diamonds));
		else
			CreditBalance(Const.CurrencyType.Diamonds, Const.InitialDiamonds);

		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_Coins))
			SetCurrency(Const.CurrencyType.Coins, ObscuredPrefs.GetInt(Const.PlayerPrefs_Coins));
		else
			SetCurrency(Const.CurrencyType.Coins, Const.InitialCoins);

		// The count goes straight into the field, bypassing AddBars, so no sounds, animations or
		// notifications fire on load.
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_EnergyBarsCount))
			_energyBarsCount = ObscuredPrefs.GetInt(Const.PlayerPrefs_EnergyBarsCount);
		
		// Dates are saved with DateTime.ToString and read back with DateTime.Parse. Both use the
		// invariant culture, so the stored format does not depend on the device locale.
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_EnergyUsedTime))
			_energyUsedTime = DateTime.Parse(ObscuredPrefs.GetString(Const.PlayerPrefs_EnergyUsedTime), CultureInfo.InvariantCulture);

		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_FBLiked))
			_FBLiked = ObscuredPrefs.GetInt(Const.PlayerPrefs_FBLiked) > 0 ? true : false;

		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_FBPostLastTime))
			_FBPostLastTime = DateTime.Parse(ObscuredPrefs.GetString(Const.PlayerPrefs_FBPostLastTime), CultureInfo.InvariantCulture);

		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_TWPostLastTime))
			_TWPostLastTime = DateTime.Parse(ObscuredPrefs.GetString(Const.PlayerPrefs_TWPostLastTime), CultureInfo.InvariantCulture);

		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_CapsuleMachineLockedTime))
		{
			_capsuleMachineLockedTime = DateTime.Parse(ObscuredPrefs.GetString(Const.PlayerPrefs_CapsuleMachineLockedTime), CultureInfo.InvariantCulture);
			var waitTime = (int)Const.CapsuleMachineWaitTime;
			var elapsedSecs = Instance.CurrentTime - Instance.CapsuleMachineLockedTime;
			// For example, with a 3600 s wait and a lock 1000 s old, 2600 s remain and the machine
			// stays locked.
			double remainingBlockSecs = waitTime - elapsedSecs.TotalSeconds;
			_capsuleMachineLocked = remainingBlockSecs > 0 ? true : false; 
			// A lock whose wait has passed reopens as the in-game paths do: spins to zero, unlock.
			if(!_capsuleMachineLocked && _capsuleMachineLockedTime != Const.IdleTime)
			{
				CapsuleMachineNumSpins = 0;
				CapsuleMachineLocked = false;
			}
		}

		// Because the reset above saved 0, after an expired lock the spin count read here is 0.
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_CapsuleMachineNumSpins))
			_capsuleMachineNumSpins = ObscuredPrefs.GetInt(Const.PlayerPrefs_CapsuleMachineNumSpins);
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_CapsuleMachineNumSpinsGlobal))
			_capsuleMachineNumSpinsGlobal = ObscuredPrefs.GetInt(Const.PlayerPrefs_CapsuleMachineNumSpinsGlobal);
			
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AwardedCoinsToBuyMK))
			_awardedCoinsToBuyMK = ObscuredPrefs.GetInt(Const.PlayerPrefs_AwardedCoinsToBuyMK) > 0;
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_Settings_Music))
		{
			_settingsMusic = ObscuredPrefs.GetInt(Const.PlayerPrefs_Settings_Music) > 0 ? true : false;
			UpdateMusicVolume();
		}
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_Settings_SoundFx))
		{
			_settingsSoundFx = ObscuredPrefs.GetInt(Const.PlayerPrefs_Settings_SoundFx) > 0 ? true : false;
			UpdateSfxVolume();
		}
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_Settings_Notifications))
		{
			_settingsNotifications = ObscuredPrefs.GetInt(Const.PlayerPrefs_Settings_Notifications) > 0 ? true : false;
			UpdateNotifications();
		}
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_GamesEnded))
			_gamesEnded = ObscuredPrefs.GetInt(Const.PlayerPrefs_GamesEnded);
			
		// Both round ids go into their backing fields, skipping the setters' capping, saving and
		// analytics.
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_RoundId))
			_roundId = ObscuredPrefs.GetInt(Const.PlayerPrefs_RoundId);
			
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_ReachedRoundId))
			_reachedRoundId = ObscuredPrefs.GetInt(Const.PlayerPrefs_ReachedRoundId);

		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_Level))
			_level = ObscuredPrefs.GetInt(Const.PlayerPrefs_Level);

		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_LevelProgress))
			_levelProgress = ObscuredPrefs.GetFloat(Const.PlayerPrefs_LevelProgress);

		for(int championId = 0; championId < NumChampions; championId++)
		{
			for(int upgradePartId = 0; upgradePartId < NumUpgradeParts; upgradePartId++)
			{
				var prefName = GetPlayerPref_UpgradePartsLvl((Const.Champion)championId, (Const.UpgradePart)upgradePartId);
				
				if(ObscuredPrefs.HasKey(prefName))
				{
					var prefStr = ObscuredPrefs.GetString(prefName);
					// Empty strings are skipped; any other text must parse as an int.
					if(prefStr.Length > 0)
					{
						int val = int.Parse(prefStr);
						upgradePartsLvl[championId, upgradePartId] = val;
					}
				}
				
				prefName = GetPlayerPref_UpgradePartsPurchaseTime((Const.Champion)championId, (Const.UpgradePart)upgradePartId);
				
				if(ObscuredPrefs.HasKey(prefName))
				{
					var prefStr = ObscuredPrefs.GetString(prefName);
					if(prefStr.Length > 0)
					{
						DateTime val = DateTime.Parse(prefStr, CultureInfo.InvariantCulture);
						upgradePartsPurchaseTime[championId, upgradePartId] = val;
						
						//add missing upgrades to delivery list
						if(val != Const.IdleTime)
						{
							// The pending level is the next one: a part at level 2 with a saved
							// purchase time waits for its level-3 entry.
							var selectedLvl = GetUpgradePartLvl((Const.Champion)championId, (Const.UpgradePart)upgradePartId);
							var nextLvl = selectedLvl + 1;
							if(UpgradesList.Count == 0)
							{
								Debug.LogError("trying to access upgrades list before it being loaded!");
							}
							var uData = UpgradesList.Find(i => (int)i.champion == championId 
							                              && (int)i.upgradePart == upgradePartId
							                              && i.levelId == nextLvl);
							if(uData == null)
							{
								Debug.LogError("could not find UpgradeData for " + ((Const.Champion)championId).ToString() 
								               + " " + ((Const.UpgradePart)upgradePartId).ToString() + " lvl" + nextLvl);
							}
							else
							{
								upDeliveryList.Add(uData);
							}
						}
					}
				}
				
			}
			
			
			for(int specialTypeId = 0; specialTypeId < NumSpecialTypes; specialTypeId++)
			{
				var prefName = GetPlayerPref_EquippedSpecials((Const.Champion)championId, (Const.SpecialType)specialTypeId);
				
				if(ObscuredPrefs.HasKey(prefName))
				{
					int val = ObscuredPrefs.GetInt(prefName);
					equippedSpecials[championId, specialTypeId] = val == 0 ? false : true;
				}
			}

			for(int toyPiecesId = 0; toyPiecesId < MaxToyPieces; toyPiecesId++)
			{
				var prefName = GetPlayerPref_OwnedToyPieces((Const.Champion)championId, toyPiecesId);
				
				if(ObscuredPrefs.HasKey(prefName))
				{
					int val = ObscuredPrefs.GetInt(prefName);
					ownedToyPieces[championId, toyPiecesId] = val == 0 ? false : true;
				}
			}
			
			{
				var prefName = GetPlayerPref_ToyBuilt((Const.Champion)championId);
				
				if(ObscuredPrefs.HasKey(prefName))
				{
					int val = ObscuredPrefs.GetInt(prefName);
					isToyBuilt[championId] = val == 0 ? false : true;
				}
			}

			{
				var prefName = GetPlayerPref_EquippedReskin((Const.Champion)championId);
				
				if(ObscuredPrefs.HasKey(prefName))
				{
					int val = ObscuredPrefs.GetInt(prefName);
					equippedReskin[Const.ChampionNames[championId]] = val;
				}
			}
			
			{
				var prefName = GetPlayerPref_TBIsPurchased((Const.Champion)championId);
				
				if(ObscuredPrefs.HasKey(prefName))
				{
					int val = ObscuredPrefs.GetInt(prefName);
					tbIsPurchased[championId] = val > 0;
				}
			}
			
			{
				var prefName = GetPlayerPref_ToyBoxPurchaseTime((Const.Champion)championId);
				
				if(ObscuredPrefs.HasKey(prefName))
				{
					var prefStr = ObscuredPrefs.GetString(prefName);
					if(prefStr.Length > 0)
					{
						DateTime val = DateTime.Parse(prefStr, CultureInfo.InvariantCulture);
						tbPurchaseTime[championId] = val;
						if(val != Const.IdleTime)
						{
							//add missing toys to delivery list
							
							var tbData = TBDataList.Find(i => (int)i.champion == championId);
							if(tbData == null)
							{
								Debug.LogError("could not find ToyBoxData for " + ((Const.Champion)championId).ToString());
							}
							else
							{
								tbDeliveryList.Add(tbData);
							}
						}
					}
				}
			}
			
			{
				var prefName = GetPlayerPref_LifeBar((Const.Champion)championId);
				if(ObscuredPrefs.HasKey(prefName))
				{
					float val = ObscuredPrefs.GetFloat(prefName);
					lifeBars[championId] = val;
				}
			}
			
			// Unlike the loops below, this flag is always written, as false when no key exists.
			int hasShownMyToysTutorial = 0;
			var hasShownMyToysTutorialPref = GetPlayerPref_HasShownMyToysTutorial((Const.Champion)championId);
			if(ObscuredPrefs.HasKey(hasShownMyToysTutorialPref))
			{
				hasShownMyToysTutorial = ObscuredPrefs.GetInt(hasShownMyToysTutorialPref);
			}
			_hasShownMyToysTutorial[championId] = hasShownMyToysTutorial > 0 ? true : false;
		}
		
		// Timing and gesture flags keep their constructor default when no key exists.
		for(int i = 0; i < Enum.GetValues( typeof(Const.TimingMechanicType) ).Length; i++)
		{
			int hasShownTimingMechTutorial = 0;
			var hasShownTimingMechTutorialPref = GetPlayerPref_HasShownTimingMechanicsTutorial((Const.TimingMechanicType)i);
			if(ObscuredPrefs.HasKey(hasShownTimingMechTutorialPref))
			{
				hasShownTimingMechTutorial = ObscuredPrefs.GetInt(hasShownTimingMechTutorialPref);
				_hasShownTimingMechanicsTutorial[i] = hasShownTimingMechTutorial > 0 ? true : false;
			}
		}
		
		for(int i = 0; i < Enum.GetValues( typeof(Const.GestureType) ).Length; i++)
		{
			int hasShownGestureTutorial = 0;
			var hasShownGestureTutorialPrefStr = GetPlayerPref_HasShownGestureTutorial((Const.GestureType)i);
			if(ObscuredPrefs.HasKey(hasShownGestureTutorialPrefStr))
			{
				hasShownGestureTutorial = ObscuredPrefs.GetInt(hasShownGestureTutorialPrefStr);
				_hasShownGestureTutorial[i] = hasShownGestureTutorial > 0 ? true : false;
			}
		}
		
		for(int i = 0; i < Enum.GetValues( typeof(Const.DialogType) ).Length; i++)
		{
			var shownDialogPrefStr = GetPlayerPref_ShownDialog((Const.DialogType)i);
			
			if(ObscuredPrefs.HasKey(shownDialogPrefStr))
			{
				int shownDialogInt = ObscuredPrefs.GetInt(shownDialogPrefStr);
				shownDialog[i] = shownDialogInt > 0;
			}
		}
		
		for(int i = 0; i < Enum.GetValues( typeof(Const.TextBoxType) ).Length; i++)
		{
			var shownTextBoxPrefStr = GetPlayerPref_ShownTextBox((Const.TextBoxType)i);
			
			if(ObscuredPrefs.HasKey(shownTextBoxPrefStr))
			{
				int shownTextBoxInt = ObscuredPrefs.GetInt(shownTextBoxPrefStr);
				shownTextBox[i] = shownTextBoxInt > 0;
			}
		}
		
		for(int i = 0; i < Enum.GetValues( typeof(Const.TutorialType) ).Length; i++)
		{
			var shownTutorialPrefStr = GetPlayerPref_ShownTutorialBox((Const.TutorialType)i);
			
			if(ObscuredPrefs.HasKey(shownTutorialPrefStr))
			{
				int shownTutorialInt = ObscuredPrefs.GetInt(shownTutorialPrefStr);
				shownTutorialBox[i] = shownTutorialInt > 0;
			}
		}
		
		for(int i = 0; i < Const.NUM_ROUNDS; i++)
		{
			var prefStr = GetPlayerPref_Stars(i);
			
			if(ObscuredPrefs.HasKey(prefStr))
			{
				int starsInt = ObscuredPrefs.GetInt(prefStr);
				stars[i] = starsInt;
			}
		}
		
		int numExtremeDifficultyPopup = 0;
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_NumExtremeDifficultyPopups))
		{
			numExtremeDifficultyPopup = ObscuredPrefs.GetInt(Const.PlayerPrefs_NumExtremeDifficultyPopups);
		}
		_numExtremeDifficultyPopups = numExtremeDifficultyPopup;
	}
	
	void OnApplicationQuit()
	{
	}
	
	/// <summary>
	/// Update state: a frame counter that delays loading, and a one-second unscaled timer that sets
	/// bNeedsRefresh.
	/// </summary>
	int _frames = 0;
	bool bNeedsRefresh = false;
	float updatePeriod = 1f;
	float t = 0f;
	
	void Update()
	{
		bool showingExtremeDifficultyPopup = false;
		if(DialogController.Instance)
		{
			showingExtremeDifficultyPopup = DialogController.Instance.ShowingDialog(Const.DialogType.DXX_FreeSamurai);
		}
		// The empty-battery box shows only outside a match, with no bars left, while the
		// DXX_FreeSamurai dialog is not up, and only when the text box manager is active. On any
		// other frame it is destroyed.
		if(_energyBarsCount == 0 && bOnGame == false && showingExtremeDifficultyPopup == false) 
		{
			if(TextBoxMgr.Instance && TextBoxMgr.Instance.gameObject.activeInHierarchy)
			{
				if(TextBoxMgr.Instance.IsShowing(Const.TextBoxType.BatteryIsEmpty)==false)
					TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.BatteryIsEmpty);
			}
		}
		else
		{
			if(TextBoxMgr.Instance)
				TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.BatteryIsEmpty);
		}
		
		// The timer uses unscaled time but advances only while the time scale is above zero.
		if(Time.timeScale > float.Epsilon)
		{
			t += Time.unscaledDeltaTime;
			if(t >= updatePeriod)
			{
				t = 0f;
				bNeedsRefresh = true;
			}
		}
		
		if(bNeedsRefresh && _loadedPlayerPrefs)
		{
			Refresh();
		}
		
		// Loading starts on the second Update. It runs only once, because LoadPlayerPrefs sets its
		// flag first.
		if(!_loadedPlayerPrefs && _frames > 0)
		{
			LoadPlayerPrefs();
		}
		
		_frames++;
	}
	
	/// <summary>
	/// The flag is cleared first, so a refresh requested during these steps is kept for the next
	/// Update. Each delivery step finishes at most one item per call.
	/// </summary>
	void Refresh()
	{
		bNeedsRefresh = false;

		UpdateEnergyRefill();
		UpdateUPDelivery();
		UpdateTBDelivery();
	}
	
	public void AddBars(int numBars)
	{
		// The request is all-or-nothing: if numBars is more than the space left, no bar is added. The
		// count is saved in either case.
		if(numBars <= (Const.EnergyMaxBars-EnergyBarsCount))
		{
			for(int i = 0; i < numBars; i++)
			{
				AddEnergyBar();
			}
			
			if(EnergyBarsController.Instance)
			{
				EnergyBarsController.Instance.PlayLabelAnimation(numBars, false);
			}
		}
		ObscuredPrefs.SetInt(Const.PlayerPrefs_EnergyBarsCount, EnergyBarsCount);
		ObscuredPrefs.Save();
	}
	
	public void RemoveBars(int numBars)
	{
		// As with AddBars, no bar is removed when numBars exceeds the current count, and the count is
		// still saved.
		if(EnergyBarsCount >= numBars)
		{
			for(int i = 0; i < numBars; i++)
			{
				RemoveEnergyBar();
			}
			
			if(EnergyBarsController.Instance)
			{
				EnergyBarsController.Instance.PlayLabelAnimation(numBars, true);
			}
		}
		ObscuredPrefs.SetInt(Const.PlayerPrefs_EnergyBarsCount, EnergyBarsCount);
		ObscuredPrefs.Save();
	}
	
	/// <summary>
	/// Whole refill periods since EnergyUsedTime become bars, capped at the space left. For
	/// example, with a 300 s period, a maximum of 6 and 3 bars held, 700 s adds 2 bars for 5 in
	/// total. The timer then restarts from now, so the 100 s beyond the last whole period is not
	/// carried over. A full battery clears the timer instead.
	/// </summary>
	void UpdateEnergyRefill()
	{
		if(_energyUsedTime != Const.IdleTime)
		{
			var elapsedSecs = CurrentTime - EnergyUsedTime;
			if(elapsedSecs.TotalSeconds > (int)Const.EnergyBarRefillTime)
			{
				int numBarsToRefill = (int)elapsedSecs.TotalSeconds / (int)Const.EnergyBarRefillTime;
				
				int missingBars = (int)Const.EnergyMaxBars - EnergyBarsCount;
				numBarsToRefill = Mathf.Clamp(numBarsToRefill, 0, missingBars);
				AddBars(numBarsToRefill);
				if(EnergyBarsCount < Const.EnergyMaxBars)
				{
					EnergyUsedTime = CurrentTime;
				}
				else
				{
					EnergyUsedTime = Const.IdleTime;
				}
				
				var evName = "GlobalVars-UpdateEnergyRefill";
				var evParams = new Dictionary<string, string>();
				evParams.Add("numBarsToRefill", numBarsToRefill.ToString());
				evParams.Add("EnergyBarsCount", EnergyBarsCount.ToString());
				FlurryAnalytics.Instance().LogEvent(evName, evParams);
			}
		}
	}
	
	/// <summary>
	/// Each added bar replaces the full-battery notification with one due when the remaining bars
	/// would have refilled; at 4 of 6 with a 300 s period, that is 600 s. Reaching the maximum
	/// clears the refill timer and schedules no notification.
	/// </summary>
	private void AddEnergyBar()
	{
		if(_energyBarsCount < Const.EnergyMaxBars)
		{
			PlaySfx(Const.SfxType.EnergyAdd);
			_energyBarsCount++;
			NotificationMgr.CancelScheduledLocalNotification(BOTNotifications.GetFullBatteryId());
			if(_energyBarsCount < Const.EnergyMaxBars)
			{
				int secsToRefill = (int)Const.EnergyBarRefillTime * ((int)Const.EnergyMaxBars - _energyBarsCount);
				BOTNotifications.AddNotificationFullBattery(secsToRefill);
			}
			else
				EnergyUsedTime = Const.IdleTime;
			
			var energyBarsController = UnityEngine.Object.FindObjectOfType(typeof(EnergyBarsController)) as EnergyBarsController;
			if(energyBarsController)
			{
				energyBarsController.AddBarAnimation();
			}
		}
	}
	
	/// <summary>
	/// Reschedules the full-battery notification for the new gap but leaves EnergyUsedTime
	/// unchanged.
	/// </summary>
	private void RemoveEnergyBar()
	{
		if(_energyBarsCount > 0)
		{
			PlaySfx(Const.SfxType.EnergyRemove);
			var energyBarsController = UnityEngine.Object.FindObjectOfType(typeof(EnergyBarsController)) as EnergyBarsController;
			if(energyBarsController)
			{
				energyBarsController.RemoveBarAnimation();
			}
			_energyBarsCount--;
			
			NotificationMgr.CancelScheduledLocalNotification(BOTNotifications.GetFullBatteryId());
			int secsToRefill = (int)Const.EnergyBarRefillTime * ((int)Const.EnergyMaxBars - _energyBarsCount);
			BOTNotifications.AddNotificationFullBattery(secsToRefill);

		}
	}
	
	/// <summary>
	/// Called only by the constructor, while the count is still -1.
	/// </summary>
	private void InitEnergyBarsCount(int maxCount)
	{
		_energyBarsCount = maxCount;
	}
	
	public string GetViralMsg()
	{
		return "Hey everyone, I'm having lots of fun with this mobile game called Battle of Toys. Get it for iOS or Android!";
	}
	
	public string FailedToPostFBMsg(string err)
	{
		return "Post to Facebook Failed.\n" + err;
	}	
	
	/// <summary>
	/// The level is read at call time, and the store link is appended after a space.
	/// GetLastScoreMsg builds its message the same way from LastScore.
	/// </summary>
	public string GetLevelUpMsg()
	{
		string msg = "I just reached Level " + Level + " in Battle of Toys. Come join me!";
		msg += " " + GooglePlayUrlTiny;
		return msg;
	}

	int _lastScore;
	public int LastScore
	{
		get{ return _lastScore; }
		set{ _lastScore = value; }
	}
	
	public string GetLastScoreMsg()
	{
		string msg = "I just scored " + LastScore + " points. Come join me!";
		msg += " " + GooglePlayUrlTiny;
		return msg;
	}

	/// <summary>
	/// OnFacebookRecommend and OnFacebookLike set the diamonds flag, and ResetFBMsgPostFlags clears
	/// both flags; this class does not read them.
	/// </summary>
	bool _FBMsgPostFlagFreeCoins = false;
	public bool FBMsgPostFlagFreeCoins
	{
		get{ return _FBMsgPostFlagFreeCoins; }
		set{ _FBMsgPostFlagFreeCoins = value; }
	}
	
	bool _FBMsgPostFlagFreeDiamonds = false;
	public bool FBMsgPostFlagFreeDiamonds
	{
		get{ return _FBMsgPostFlagFreeDiamonds; }
		set{ _FBMsgPostFlagFreeDiamonds = value; }
	}

	public void ResetFBMsgPostFlags()
	{
		_FBMsgPostFlagFreeCoins = false;
		_FBMsgPostFlagFreeDiamonds = false;
	}
		
	/// <summary>
	/// Sets the diamonds flag before posting. The result of the post comes back through
	/// OnPostMessageCallback.
	/// </summary>
	public void OnFacebookRecommend()
	{
		_FBMsgPostFlagFreeDiamonds = true;
		FacebookSNS.Instance().PostMessage(GetViralMsg(), FacebookUrl);
	}

	public void ShowMsgBox_FailedToPostFB(string err)
	{
		DialogKit.CreateMessageBox(Const.FBPost_ErrorId, "Post to Facebook", FailedToPostFBMsg(err), DialogKit.DialogIconType.Info, "OK", null, null);
	}

	/// <summary>
	/// Logs the event and opens a text input dialog. If the user confirms, OnTextInputDialogClosed
	/// posts the typed text followed by the level-up message.
	/// </summary>
	public void OnFacebookShareLevelUp()
	{
		var evName = "OnFacebookShareLevelUp";
		var evParams = new Dictionary<string, string>();
		evParams.Add("RoundId", RoundId.ToString());
		evParams.Add("ReachedRoundId", ReachedRoundId.ToString());
		evParams.Add("Level", Level.ToString());
		FlurryAnalytics.Instance().LogEvent(evName, evParams);
		
		DialogKit.CreateTextInputDialog(Const.FBShareLvlUpDialogId, "Post to Facebook", string.Empty, DialogKit.DialogIconType.CollaborateFacebook);
	}
	
	/// <summary>
	/// Works like OnFacebookShareLevelUp, but uses the share dialog id, so the last-score message
	/// follows the typed text.
	/// </summary>
	public void OnFacebookShareLastScore()
	{
		var evName = "OnFacebookShareLastScore";
		var evParams = new Dictionary<string, string>();
		evParams.Add("RoundId", RoundId.ToString());
		evParams.Add("ReachedRoundId", ReachedRoundId.ToString());
		evParams.Add("LastScore", LastScore.ToString());
		FlurryAnalytics.Instance().LogEvent(evName, evParams);
		
		DialogKit.CreateTextInputDialog(Const.FBShareDialogId, "Post to Facebook", string.Empty, DialogKit.DialogIconType.CollaborateFacebook);
	}
	
	/// <summary>
	/// Logs in to Facebook first when needed, then asks whether FacebookPageId is liked. The answer
	/// arrives in OnCheckIfPageLikedCallback.
	/// </summary>
	public void OnFacebookLike()
	{
		_FBMsgPostFlagFreeDiamonds = true;
		if(!FacebookMgr.Instance.GetFacebookLoginStatus())
			FacebookMenuListener.Instance.OnFacebookLogin();
		FacebookSNS.Instance().CheckIfPageLiked(FacebookPageId);
	}

	/// <summary>
	/// Posts the splash image with the viral text. The result arrives in OnTwitterPostCallback.
	/// </summary>
	public void OnTwitterRecommend()
	{
		var imageData = splashTexture.EncodeToJPG();
		TwitterSNS.Instance().PostImage(imageData, GetViralMsg());
	}

	// Results of the native dialogs and the social posts, sent here by the plug-ins.
	void OnMessageBoxButtonClicked(string dialogId, string buttonText)
	{
		// Only the rate dialog is handled, and the button texts must match the labels given in
		// ShowRateDialog exactly.
		if (dialogId != Const.RateDialogId) return;
		if (buttonText == "Rate Now") SetAppRated();
		else if (buttonText == "Later") SetAppRateWaitRounds(Const.AppRateLaterWaitRounds);
		else if (buttonText == "No, Thanks") SetAppRateWaitRounds(Const.AppRateNeverWaitRounds);
	}

	void OnTextInputDialogClosed(string dialogId, bool bConfirmed, string inputText)
	{
		// A cancelled dialog posts nothing. The dialog id decides which message follows the user's
		// text.
		if (!bConfirmed) return;
		if (dialogId == Const.FBShareDialogId)
			FacebookSNS.Instance().PostMessage(inputText + " " + GetLastScoreMsg(), FacebookUrl);
		else if (dialogId == Const.FBShareLvlUpDialogId)
			FacebookSNS.Instance().PostMessage(inputText + " " + GetLevelUpMsg(), FacebookUrl);
	}

	// A post pays the share prize once per wait time.
	void OnPostMessageCallback(bool bSuccess, string error)
	{
		if (!bSuccess)
		{
			ShowMsgBox_FailedToPostFB(error);
			return;
		}
		// The prize check uses the previous post time before that time is updated. So a second
		// post within the wait pays nothing but still restarts the wait.
		if (CanPostFB()) CreditBalance(Const.CurrencyType.Coins, Const.SharePrizeCoins);
		FBPostLastTime = CurrentTime;
	}

	void OnTwitterPostCallback(bool bSuccess, string error)
	{
		if (!bSuccess)
		{
			ShowMsgBox(error);
			return;
		}
		// Follows the same prize rule as Facebook; failures are shown through the generic error
		// box.
		if (CanPostTW()) CreditBalance(Const.CurrencyType.Coins, Const.SharePrizeCoins);
		TWPostLastTime = CurrentTime;
	}

	void OnCheckIfPageLikedCallback(bool bLiked)
	{
		// Only a liked answer is recorded, so a not-liked answer leaves an earlier like in place.
		if (bLiked) FBLiked = true;
	}
	
	/// <summary>
	/// Opens the mail composer with a fixed subject and body addressed to FeedbackEmail, then logs
	/// the event.
	/// </summary>
	public void OnOpenMailComposerFeedback()
	{
		string subject = "My Feedback On " + Const.GameName;
		string body = "Type in your feedback here";
		MessagingKit.ShowEmailComposer(FeedbackEmail, null, null, subject, body);
		
		FlurryAnalytics.Instance().LogEvent("OnOpenMailComposerFeedback");
	}
	
	public void OnOpenMailComposerRecommend()
	{
		print("On Open Mail Composer!");
	    string subject = "Check out " + Const.GameName + "!";
		string body = GetViralMsg();
		print("missing file path, try to upload splash screen instead of capture");
		string attachmentFilePath = string.Empty;
		MessagingKit.ShowEmailComposer("type in your friends' emails here", null, FeedbackEmail, subject, body, attachmentFilePath);
		
		FlurryAnalytics.Instance().LogEvent("OnOpenMailComposerRecommend");
	}
	
	public void OnSendMail(string sender, string msg)
	{
		
	}

	/// <summary>
	/// Groups thousands with the current culture's separator: 1234567 gives 1,234,567 in an English
	/// culture, and 0 gives 0.
	/// </summary>
	public string GetFormattedNumber(int number)
	{
		return String.Format("{0:#,###0}", number);
	}

	/// <summary>
	/// Not shown once the app is rated. The button labels here are matched in
	/// OnMessageBoxButtonClicked.
	/// </summary>
	public void ShowRateDialog()
	{
		if(GetAppRated() == true) return;
		FlurryAnalytics.Instance().LogEvent("OnShowRateDialog");
		
		DialogKit.CreateMessageBox(Const.RateDialogId, "Rate " + Const.GameName, "If you enjoy playing " + Const.GameName + ", please take a moment to rate the app. Thank you for your support!", DialogKit.DialogIconType.CollaborateFacebook, "Rate Now", "Later", "No, Thanks");
	}
	
	/// <summary>
	/// Counts one round down per call and stops at 0; once the app is rated, SetAppRateWaitRounds
	/// ignores the write.
	/// </summary>
	public void UpdateAppRateWaitRounds()
	{
		int waitRounds = GetAppRateWaitRounds();
		if(waitRounds > 0)
		{
			waitRounds--;
			SetAppRateWaitRounds(waitRounds);
		}
	}

	public void ShowBalloonFeeback(string msg)
	{
		DialogKit.CreateMessageBalloon(msg, DialogKit.BalloonDuration.Short, DialogKit.UILayout.Top, 20, 20);
	}

	public void ShowMsgBox(string msg)
	{
		DialogKit.CreateMessageBox("error", "error", msg, DialogKit.DialogIconType.Info, "OK");
	}

	public bool OnGame()
	{
		return bOnGame;
	}

	/// <summary>
	/// Diamond-priced toys unlock at once; others start a timed delivery. Either way, the toys
	/// counter steps its achievement once.
	/// </summary>
	public void BuyToyBox(ToyBoxData tbData)
	{
		if(tbData.priceDiamonds > 0)
		{
			UnlockToy(tbData);
		}
		else
		{
			AddToTBDeliveryList(tbData);
		}
		
		NumBuyToys++;
	}
	
	/// <summary>
	/// -1 means not pending. Otherwise it returns the seconds left, which go negative once the wait
	/// has passed; for example, a 600 s delivery bought 250 s ago gives 350.
	/// </summary>
	public int GetTBTimeToUnlock(ToyBoxData tbData)
	{
		if(tbDeliveryList.Contains(tbData) == false)
		{
			return -1;
		}
		
		DateTime purchaseTime = GetTBPurchaseTime(tbData);
		int secsElapsed = (int)(CurrentTime-purchaseTime).TotalSeconds;
		int timeToUnlock = tbData.deliveryTimeSecs-secsElapsed;
		return timeToUnlock;
	}
	
	/// <summary>
	/// True only while the toy is pending and has zero or more seconds left.
	/// </summary>
	public bool IsTBWaitingForDelivery(ToyBoxData tbData)
	{
		if(tbDeliveryList.Contains(tbData) == false)
		{
			return false;
		}
		
		var timeToUnlock = GetTBTimeToUnlock(tbData);
		if(timeToUnlock < 0)
		{
			return false;
		}
		
		return true;
	}
	
	List<ToyBoxData> tbDeliveryList = new List<ToyBoxData>();
	
	void UpdateTBDelivery()
	{
		RemoveFromTBDeliveryList();
	}
	
	/// <summary>
	/// Saves the purchase time so that LoadPlayerPrefs can restore the delivery, and schedules a
	/// notification for when it is due.
	/// </summary>
	private void AddToTBDeliveryList(ToyBoxData tbData)
	{
		tbDeliveryList.Add(tbData);
		SetTBPurchaseTime(tbData, System.DateTime.Now);
		int secsDelivery = tbData.deliveryTimeSecs; 
		BOTNotifications.AddNotificationDelivery(secsDelivery, tbData);
	}
	
	/// <summary>
	/// Cancels the delivery notification and unlocks the toy at once, whether or not it was
	/// pending.
	/// </summary>
	public void DeliverNowTB(ToyBoxData tbData)
	{
		NotificationMgr.CancelScheduledLocalNotification(BOTNotifications.GetDeliveryId(tbData));
		UnlockToy(tbData);
		if(tbDeliveryList.Contains(tbData))
		{
			tbDeliveryList.Remove(tbData);
		}
	}
	
	/// <summary>
	/// Unlocks at most one due toy per call and stops, so no index is read after an element has
	/// been removed. Several due toys finish on successive refreshes.
	/// </summary>
	private void RemoveFromTBDeliveryList()
	{
		for(int i = 0; i < tbDeliveryList.Count; i++)
		{
			var timeToUnlock = GetTBTimeToUnlock(tbDeliveryList[i]);
			if(timeToUnlock <= 0)
			{
				UnlockToy(tbDeliveryList[i]);
				tbDeliveryList.Remove(tbDeliveryList[i]);
				break;
			}
		}
	}
	
	/// <summary>
	/// Resetting the purchase time to Const.IdleTime keeps LoadPlayerPrefs from queuing the toy
	/// again.
	/// </summary>
	public void UnlockToy(ToyBoxData tbData)
	{
		SetTBPurchaseTime(tbData, Const.IdleTime);
		tbIsPurchased[(int)tbData.champion] = true;
		var prefName = GetPlayerPref_TBIsPurchased(tbData.champion);
		ObscuredPrefs.SetInt(prefName, 1);
		ObscuredPrefs.Save();
	}
	
	/// <summary>
	/// Requests a Refresh on the next Update, which runs once preferences are loaded.
	/// </summary>
	public void BuyUpgradePart(UpgradeData uData)
	{
		bNeedsRefresh = true;
		
		AddToUPDeliveryList(uData);
	}
	
	/// <summary>
	/// -1 means not pending, or that the part is already at the end of the wait table.
	/// </summary>
	public int GetUpgradePartTimeToUnlock(UpgradeData uData)
	{
		if(upDeliveryList.Contains(uData) == false)
		{
			return -1;
		}
		
		DateTime purchaseTime = GetUpgradePartPurchaseTime(uData);
		int secsElapsed = (int)(CurrentTime-purchaseTime).TotalSeconds;
		int equippedLvl = GetUpgradePartLvl(uData.champion, uData.upgradePart);
		// Once the level reaches the end of the wait table, -1 is returned.
		if(equippedLvl == Const.UpgradePartWaitTime.Length)
			return -1;
		// The wait is the level being bought, as the table and the delivery notification read it.
		// For example, with a wait of 900 s for that level and 1000 s elapsed, this returns -100.
		int timeToUnlock = (int)Const.UpgradePartWaitTime[uData.levelId] - secsElapsed;
		return timeToUnlock;
	}
	
	public bool IsUpgradePartWaitingForDelivery(UpgradeData uData)
	{
		if(upDeliveryList.Contains(uData) == false)
		{
			return false;
		}
		
		var timeToUnlock = GetUpgradePartTimeToUnlock(uData);
		if(timeToUnlock < 0)
		{
			return false;
		}
		
		return true;
	}
	
	List<UpgradeData> upDeliveryList = new List<UpgradeData>();
	
	void UpdateUPDelivery()
	{
		RemoveFromUPDeliveryList();
	}
	
	private void AddToUPDeliveryList(UpgradeData uData)
	{
		upDeliveryList.Add(uData);
		SetUpgradePartPurchaseTime(uData, System.DateTime.Now);
		// The notification delay is the new level's wait, as GetUpgradePartTimeToUnlock reads it.
		int secsDelivery = (int)Const.UpgradePartWaitTime[uData.levelId];
		BOTNotifications.AddNotificationDelivery(secsDelivery, uData);
	}
	
	/// <summary>
	/// Equips the part at once and cancels its notification. The level rises by one from the
	/// current level, whatever uData.levelId holds. A part that is not pending logs an error and
	/// changes nothing.
	/// </summary>
	public void DeliverNowAndEquipUP(UpgradeData uData)
	{
		if(upDeliveryList.Contains(uData) == false)
		{
			Debug.LogError("part is not in delivery list, this should never happen!");
			return;
		}

		// refresh upgrade parts list
		// to hide cost and wait time labels instantly
		NotificationMgr.CancelScheduledLocalNotification(BOTNotifications.GetDeliveryId(uData));
		bNeedsRefresh = true;
			
		// equip instantlly
		int equippedLvl = GetUpgradePartLvl(uData.champion, uData.upgradePart);
		SetUpgradePartPurchaseTime(uData, Const.IdleTime);
		SetUpgradePartLvl(uData.champion, uData.upgradePart, equippedLvl+1);

		// remove from delivery list
		upDeliveryList.Remove(uData);
	}
	
	/// <summary>
	/// Equips one due part per call: its saved level rises by one and its purchase time is cleared,
	/// so it is not restored on the next launch. Unlike toys, a part with exactly 0 seconds left
	/// waits for the next refresh.
	/// </summary>
	private void RemoveFromUPDeliveryList()
	{
		for(int i = 0; i < upDeliveryList.Count; i++)
		{
			var timeToUnlock = GetUpgradePartTimeToUnlock(upDeliveryList[i]);
			if(timeToUnlock < 0)
			{
				// equip it
				int equippedLvl = GetUpgradePartLvl(upDeliveryList[i].champion, upDeliveryList[i].upgradePart);
				SetUpgradePartPurchaseTime(upDeliveryList[i], Const.IdleTime);
				SetUpgradePartLvl(upDeliveryList[i].champion, upDeliveryList[i].upgradePart, equippedLvl+1);
				
				// remove from delivery list
				upDeliveryList.Remove(upDeliveryList[i]);
				break;
			}
		}
	}
	
	/// <summary>
	/// During a match with both fighters present, the name comes from the match. Otherwise it comes
	/// from the selected toy, or is empty when no toy is selected.
	/// </summary>
	public string GetSelectedCharacterName(Const.CharacterType characterType)
	{
		string name = "UNKNOWN";
		
		if(Game.Instance && OnGame() && Game.Instance.Player && Game.Instance.Enemy)
		{
			if(characterType == Const.CharacterType.Player)
			{
				name = Const.ChampionNames[(int)Game.Instance.Player.champion];
			}
			else
			{
				name = Const.ChampionNames[(int)Game.Instance.Enemy.champion];
			}
		}
		else
		{
			name = SelectedTBData != null ? Const.ChampionNames[(int)SelectedTBData.champion] : string.Empty;
		}
		return name;
	}
	
	/// <summary>
	/// Cache for GetAvatarStat: the champion and list size the cache was built for. The -1 size
	/// forces a fill on first use.
	/// </summary>
	Const.Champion lastChampion = Const.Champion.Unuk;
	int lastUpgradesCount = -1;
	List<UpgradeData> upgradesListCache = new List<UpgradeData>();
	public float GetInitialStat(Const.Champion champion, Const.AvatarStatType avatarStatType)
	{
		var tbData = GetTBDataByChampion(champion);

		// needed to display empty characters, e.g. round 19 Mystery
		return tbData ? tbData.initialStats[(int)avatarStatType].amount : 0;
	}

	/// <summary>
	/// Sums the base stats over every AvatarStatType.
	/// </summary>
	public float GetInitialPR(Const.Champion champion)
	{
		float totalInitialPR = 0;
		for(int i = 0; i < NumAvatarStatTypes; i++)
		{
			totalInitialPR += GetInitialStat(champion, (Const.AvatarStatType)i);
		}
		
		return totalInitialPR;
	}
	
	/// <summary>
	/// Adds every upgrade entry for the champion, bought or not, each as a fraction of the base
	/// stat, then clamps the result to 0..Const.MaxStatValue.
	/// </summary>
	public float GetAvatarMaxStat(Const.Champion champion, Const.AvatarStatType avatarStatType)
	{
		float initialStat = GetInitialStat(champion, avatarStatType);
		float stat = 0;
		
		var uDataList = UpgradesList.FindAll(i => i.champion == champion);
		
		for(int i = 0; i < uDataList.Count; i++)
		{
			var upgrade = uDataList[i].upgrades.Find(x => x.statType == avatarStatType);
			
			stat += upgrade.amount * initialStat;
			// no need to check if upgrade part has been purchased, because this is a Max.. in other words
		}
		
		float maxStat = initialStat + stat; 
		maxStat = Mathf.Clamp(maxStat, 0, Const.MaxStatValue);
		return maxStat;
	}
	
	public float GetAvatarStat(Const.Champion champion, Const.AvatarStatType avatarStatType)
	{
		// The filtered list is cached per champion and refilled when UpgradesList grows, as
		// UpgradeData registers itself after GlobalVars may already be asked.
		if(lastChampion != champion || lastUpgradesCount != UpgradesList.Count)
		{
			lastChampion = champion;
			lastUpgradesCount = UpgradesList.Count;
			
			// filter by champion just once and use this shorter list instead of filtering the entire upgrades list
			upgradesListCache = UpgradesList.FindAll(i => i.champion == champion);	
		}
		
		float initialStat = GetInitialStat(champion, avatarStatType);
		float stat = 0;
		
		for(int i = 0; i < upgradesListCache.Count; i++)
		{
			// check if upgrade has been purchased
			var upgradePartLvl = GetUpgradePartLvl(champion, upgradesListCache[i].upgradePart);
			
			// An entry counts when its level is at or below its part's current level. For example,
			// with a base of 40, a part at level 2 and that part's levels 1 to 3 each worth 0.1,
			// the result is 40 + 4 + 4 = 48; level 3 is not yet counted.
			if(upgradesListCache[i].levelId <= upgradePartLvl)
			{
				// apply bonuses
				var upgrade = upgradesListCache[i].upgrades.Find(x => x.statType == avatarStatType);
				
				stat += upgrade.amount * initialStat;
			}
		}
		
		float avatarStat = initialStat + stat; 
		avatarStat = Mathf.Clamp(avatarStat, 0, Const.MaxStatValue);
		return avatarStat;
	}
	
	/// <summary>
	/// A champion counts as maxed when every upgrade part is at level 5 or above.
	/// </summary>
	public bool AllUpgradesEquipped(Const.Champion champion)
	{
		bool allUpgradesEquipped = true;
	
		for(int upgradePartId = 0; upgradePartId < NumUpgradeParts; upgradePartId++)
		{
			int lvl = upgradePartsLvl[(int)champion, upgradePartId];
			if(lvl < 5)
			{
				allUpgradesEquipped = false;
				break;
			}
		}
		
		return allUpgradesEquipped;
	}
	
	/// <summary>
	/// Returns null unless the upgrade popup is open. Otherwise it finds the selected champion's
	/// entry for the selected part one level above the current one, or one level below when
	/// previousLvl is set; a part at level 3 gives level 4, or level 2.
	/// </summary>
	public UpgradeData GetSelectedUpgradeData(bool previousLvl = false)
	{
		if(!UpgradeController.Instance || !UpgradeController.Instance.IsShowingPopup())
			return null;
			
		var uDataList = UpgradesList.FindAll(i => i.champion == SelectedTBData.champion);
		if(uDataList.Count > 0)
		{
			var uDataListFiltered = uDataList.FindAll(i => i.upgradePart == UpgradeController.Instance.SelectedUpgradePart);
			int upgradePartLvlId = GetUpgradePartLvl(SelectedTBData.champion, UpgradeController.Instance.SelectedUpgradePart);
			if(previousLvl)
				upgradePartLvlId--;
			else
				upgradePartLvlId++;
			var upData = uDataListFiltered.Find(i => i.levelId == upgradePartLvlId);
			if(upData != null)
			{
				return upData;
			}
		}
		
		return null;
	}
	
	public int GetChampionMaxPR(Const.Champion champion)
	{
		float totalPR = 0;
		for(int i = 0; i < NumAvatarStatTypes; i++)
		{
			totalPR += GetAvatarMaxStat(champion, (Const.AvatarStatType)i);
		}
		
		return (int)totalPR;
	}
	
	/// <summary>
	/// Sums the bought-upgrade stats and truncates the total to int; GetChampionMaxPR does the same
	/// with the maximum stats.
	/// </summary>
	public int GetChampionPR(Const.Champion champion)
	{
		float totalPR = 0;
		for(int i = 0; i < NumAvatarStatTypes; i++)
		{
			totalPR += GetAvatarStat(champion, (Const.AvatarStatType)i);
		}
		
		return (int)totalPR;
	}
	
	public ObscuredInt GetPlayerPR()
	{
		if(SelectedTBData != null)
		{
			return GetChampionPR(SelectedTBData.champion);
		}
		else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// Sums the opponent's difficulty-scaled stats, each already truncated by ApplySkillMultiplier
	/// before being added.
	/// </summary>
	public ObscuredInt GetOpponentPR()
	{
		float totalPR = 0;
		for(int i = 0; i < NumAvatarStatTypes; i++)
		{
			totalPR += GetOpponentStat((Const.AvatarStatType)i);
		}
		return (int)totalPR;
	}
	
	/// <summary>
	/// Progress along the ladder picks a point between a minimum and a maximum that depend on
	/// difficulty, and that point is then scaled by a difficulty factor. During a match the last
	/// round played is used instead of RoundId.
	/// </summary>
	public ObscuredFloat GetRewardCoinsMultiplier()
	{
		ObscuredInt roundId = Instance.OnGame() ? Game.Instance.LastRoundId : RoundId;
		
		// Rounds below 10 count as 10, and rounds above 156 count as 156.
		roundId = Mathf.Clamp(roundId, 10, 156);
		ObscuredFloat roundProgress = (float)(int)roundId / (float)(int)Ladder.Length;
		roundProgress = Mathf.Clamp01(roundProgress);
		
		// pivot lerp values depending on current Const.Difficulty
		ObscuredFloat roundMin = 1f;
		ObscuredFloat roundMax = 4.13f;
		ObscuredFloat difficultyMultiplier = 1f;
		switch(Instance.Difficulty)
		{
		case Const.Difficulty.SureWin:
		case Const.Difficulty.Easy:
		case Const.Difficulty.SureLose:
			roundMin = 1.2f;
			roundMax = 4f;
			difficultyMultiplier = 1f;		
			break;
		case Const.Difficulty.Medium:
			roundMin = 1.3f;
			roundMax = 6.5f;
			difficultyMultiplier = 1.1f;	
			break;
		case Const.Difficulty.Hard:
			roundMin = 1.4f;
			roundMax = 8.5f;
			difficultyMultiplier = 1.2f;
			break;
		
		case Const.Difficulty.Extreme:
			roundMin = 1.5f;
			roundMax = 12;
			difficultyMultiplier = 1.4f;	
			break;
		}
		
		// For example, Medium at round 50 on a 100-round ladder gives progress 0.5; the lerp gives
		// 3.9, and multiplying by 1.1 gives 4.29.
		ObscuredFloat adjustedRoundRatio = Mathf.Lerp(roundMin, roundMax, roundProgress);
		
		ObscuredFloat multiplier = difficultyMultiplier * adjustedRoundRatio;
		return multiplier;
	}
	
	/// <summary>
	/// Hides the energy banner's parent. If a Game exists, it then shows the game root and its
	/// level; otherwise it activates the scene loader and forces a load.
	/// </summary>
	public void StartGame()
	{		
		EnergyBannerListener.Instance.transform.parent.gameObject.SetActive(false);

		if(Game.Instance)
		{
			Game.Instance.transform.parent.parent.gameObject.SetActive(true);
			LevelMgr.Instance.ShowLevel();
		}
		else
		{
			MultiSceneLoader.Instance.transform.parent.gameObject.SetActive(true);
			MultiSceneLoader.Instance.ForceLoad();
		}
		
		FlurryAnalytics.Instance().LogEvent("EventSelectListener-OnSelectEventSurvival");
	}

	AudioSource audioSrc;
	
	/// <summary>
	/// Hides whichever is active: the match's root, or else the mini-game runner's parent.
	/// </summary>
	public void HideGame()
	{
		if(Game.Instance && Game.Instance.gameObject.activeInHierarchy)
		{
			Game.Instance.transform.parent.parent.gameObject.SetActive(false);
		}
		else if(MGRunner.Instance && MGRunner.Instance.gameObject.activeInHierarchy)
		{
			MGRunner.Instance.transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Switching characters becomes possible once round 3 has been reached.
	/// </summary>
	public bool CanChangeCharacter()
	{
		return ReachedRoundId >= 3;
	}

	/// <summary>
	/// Candidates are toys that are neither bought nor waiting for delivery and that the player can
	/// afford. Coins are tried first; diamonds are tried only when the coin price is zero or more
	/// than the player has.
	/// </summary>
	public bool CanBuyToy(out ToyBoxData bestCandidate)
	{
		bestCandidate = null;
		
		List<ToyBoxData> candidateList = new List<ToyBoxData>();
		var numCoins = GetCurrency(Const.CurrencyType.Coins);
		var numDiamonds = GetCurrency(Const.CurrencyType.Diamonds);
		
		for(int i = 0; i < NumChampions; i++)
		{
			var champion = (Const.Champion)i;

			// choose one that hasnt been purchased nor is waiting for delivery
			// besides that, give least expensive is priority, in coins-wise or diamond-wise
			var notBought = GetTBIsPurchased(champion) == false && IsTBWaitingForDelivery(GetTBDataByChampion(champion)) == false;
			if(notBought)
			{
				// check if player has enough currency to buy this table
				var candidateToy = TBDataList.Find(i2 => i2.champion == champion);
				
				if(candidateToy.priceCoins > 0 && numCoins >= candidateToy.priceCoins)
				{
					candidateList.Add(candidateToy);
				}
				else
				if(candidateToy.priceDiamonds > 0 && numDiamonds >= candidateToy.priceDiamonds)
				{
					candidateList.Add(candidateToy);
				}
			}
		}
		
		if(candidateList.Count > 0)
		{
			// The fold keeps the earlier toy only when both toys are priced in the same currency
			// and the earlier one is cheaper; otherwise the later one wins. Coins 500 then coins
			// 300 gives the 300 toy; a coin toy then a diamond-only toy gives the diamond toy.
			bestCandidate = candidateList.Aggregate((x, y) => 
			                                  (x.priceCoins > 0 && y.priceCoins > 0 && x.priceCoins < y.priceCoins) ||
			                                  (x.priceDiamonds > 0 && y.priceDiamonds > 0 && x.priceDiamonds < y.priceDiamonds)? x : y);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Gathers the affordable higher levels of every part of every bought champion not yet maxed,
	/// skipping parts at level 8. It then keeps only the candidates for the selected champion.
	/// </summary>
	public bool CanBuyUpgrade(out UpgradeData bestCandidate)
	{
		bestCandidate = null;
		
		List<UpgradeData> candidateList = new List<UpgradeData>();
		var numCoins = GetCurrency(Const.CurrencyType.Coins);
		var numDiamonds = GetCurrency(Const.CurrencyType.Diamonds);
		
		for(int i = 0; i < NumChampions; i++)
		{
			var champion = (Const.Champion)i;
			
			// can only buy upgrade if champ has been bought already
			if(GetTBIsPurchased(champion))
			{
				// ... and this champion has not maxed their upgrades
				if(AllUpgradesEquipped(champion))
					continue;
				
				for(int j = 0; j < NumUpgradeParts; j++)
				{
					var upgradePart = (Const.UpgradePart)j;
					var lvl = GetUpgradePartLvl(champion, upgradePart);
					
					// we cant comment this line, because we need to check if it's 
					// actually missing the last level of an upgrade part that is 
					// actually on the delivery list.. should never happen, but worth
					// a check anyways at the start of this function
					if(lvl == 8)
						continue;

					var partCandidates = UpgradesList.FindAll(i2 => i2.champion == champion && i2.upgradePart == upgradePart && i2.levelId > lvl);
					
					if(partCandidates.Count == 0) // well... this shouldnt happen right? but just in case! 
					{
						Debug.LogError("this should not happen!!.. maybe all parts bought, but some waiting for delivery on last lvl??");
					}
					else
					{
						for(int k = 0; k < partCandidates.Count; k++)
						{					
							if(partCandidates[k].priceCoins > 0 && numCoins >= partCandidates[k].priceCoins)
							{
								candidateList.Add(partCandidates[k]);
							}
							else
							if(partCandidates[k].priceDiamonds > 0 && numDiamonds >= partCandidates[k].priceDiamonds)
							{
								candidateList.Add(partCandidates[k]);
							}
						}
					}
				}
			}
		}
		
		if(candidateList.Count > 0)
		{
			// If the only candidates belong to other champions, the method returns false.
			var filteredCandidateList = candidateList.FindAll(i => i.champion == SelectedTBData.champion);
			// choose one that is most advanced lvl
			if(filteredCandidateList.Count > 0)
			{
				// The fold keeps the lower level id, and the later entry on a tie; for example,
				// levels 4, 6 and 5 give 4.
				bestCandidate = filteredCandidateList.Aggregate((x, y) => x.levelId < y.levelId ? x : y);
				
				if(bestCandidate == null)
				{
					Debug.LogError("something's wrong...");
					return false;
				}
				return true;
			}
			else
			{
				// there are candidates, but they are from another champions..
				// return false to chosse another legit menu button
				return false;
			}
		}
		
		return false;
	}

	/// <summary>
	/// True when more than one toy counts as purchased, including the free switcher toys on their
	/// round.
	/// </summary>
	public bool CanShowSwitcher()
	{
		var purchasedList = GetPurchasedList();
		return purchasedList.Count > 1;
	}

	/// <summary>
	/// The app counts as rated when the key exists, whatever its value.
	/// </summary>
	public bool GetAppRated()
	{
		return ObscuredPrefs.HasKey(Const.PlayerPrefs_AppRated);
	}
	
	/// <summary>
	/// Opens RateMeUrlAndroid and marks the app as rated, after which the rate dialog and
	/// wait-round writes are skipped.
	/// </summary>
	public void SetAppRated()
	{
		Application.OpenURL(RateMeUrlAndroid);
		ObscuredPrefs.SetInt(Const.PlayerPrefs_AppRated, 1);
	}
	
	public int GetAppRateWaitRounds()
	{
		if(ObscuredPrefs.HasKey(Const.PlayerPrefs_AppWaitRounds) == false)
			return 0;
		return ObscuredPrefs.GetInt(Const.PlayerPrefs_AppWaitRounds);
	}
	
	/// <summary>
	/// Ignored once the app has been rated.
	/// </summary>
	public void SetAppRateWaitRounds(int waitRounds)
	{
		if(GetAppRated() == true) return;
		ObscuredPrefs.SetInt(Const.PlayerPrefs_AppWaitRounds, waitRounds);
	}

	/// <summary>
	/// The coin cost grows by 260 for every five rounds reached, on top of
	/// Const.RefillLifeBarCostCoins. For example, ReachedRoundId 23 gives 4 steps, so 1040 plus the
	/// base. Other currencies log an error and return the base coin cost.
	/// </summary>
	public ObscuredInt GetRefillLifeBarCost(Const.CurrencyType currencyType)
	{
		ObscuredInt paymentCoefficient = (int)GlobalVars.Instance.ReachedRoundId / 5;
		
		ObscuredInt cost;
		
		switch(currencyType)
		{
		case Const.CurrencyType.Coins:
		{
			cost = paymentCoefficient > 0 ? 260 * paymentCoefficient : 0;
			cost += Const.RefillLifeBarCostCoins;
		} 
		break;
		default: 
			Debug.LogError("GetRefillLifeBarCost (with " + currencyType.ToString() + ") not implemented");
			cost = Const.RefillLifeBarCostCoins;
			break;
		}
		
		return cost;
	}
}
