using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// All members are static, so the values are shared game-wide and are read without an instance of
/// this component.
/// </summary>
public class Const : MonoBehaviour
{
	// update profile version number to clear all saved game data
	public static string ProfileVersion 
	{ 
		// Produces e.g. "v.01.005." from the two version fields below. Every save key in this
		// class starts with this prefix, so changing either field moves all keys to new names and
		// older saved values are simply no longer read.
		get { return "v." + PlayerPrefs_Version + "." + PlayerPrefs_Subversion + "."; }
	}
	
	public static int NUM_SPECIAL_ANIMS = 2;
	public static int NUM_TAUNT_ANIMS = 3;
	public static int NUM_COMBO_ANIMS = 6;
	 
	/// <summary>
	/// Used as the total round count. The Rounds enum below goes up to FightQuad at 70, which lies
	/// within it.
	/// </summary>
	public static int NUM_ROUNDS = 300;			// total number of rounds in the game
	public static int NUM_MAX_CHAMPIONS = 12;	// total number of champions (available or locked)

	public static string GameNameShort = "Battle of Toys";
	public static string GameName = "Battle of Toys";
	
	public static float IdleTimeForAutoCam = 4;		// inactivity time in seconds for player to start auto-cam mode
	public static int MultiTapCountForPopup = 5;	// number of multi-taps (overtapping) needed to show tutorial popup
	
	// Base stats
	public static ObscuredFloat FightTime = 30.0f; 										// total fight time in seconds
	public static ObscuredFloat FightersLife = 100;										// fighters max life
	public static ObscuredFloat AttackPatternInterval = 4.5f; 							// the interval of an attack pattern for timing mechanic in seconds
	public static ObscuredInt ComboAttackDamage = 12;									// fighters damage on combo attack
	public static ObscuredInt PerfectAttackDamage = 20;									// fighters damage on perfect attack
	/// <summary>
	/// With FightersLife at 100, five perfect hits of 20 or four special hits of 30 would drain a
	/// full bar before any multiplier.
	/// </summary>
	public static ObscuredInt SpecialAttackDamage = 30;									// fighters damage on special attack
	
	// Enemy Damage Multipliers
	public static ObscuredFloat EnemyDamageMaxMultiplier = 1.5f;
	/// <summary>
	/// Together with the max multiplier this spans 0.3 to 1.5. A combo of 12 scaled by it ranges
	/// from 3.6 to 18.
	/// </summary>
	public static ObscuredFloat EnemyDamageMinMultiplier = 0.3f;
	public static ObscuredFloat EnemySpecialAttackChance = 0.5f; 						// probability that enemy will deliver special attack after a perfect attack, between 0.0f and 1f
	public static ObscuredFloat EnemyPerfectAttackChance = 0.5f; 						// probability that enemy will deliver perfect attack after combo attack, between 0.0f and 1f
	public static ObscuredFloat ChargerDamageMinMultiplier = 1.0f;						// additional damage multiplier of perfect attacks with charger powerup
	/// <summary>
	/// Paired with the min value above, a perfect attack of 20 scaled by this range lands between
	/// 20 and 24.
	/// </summary>
	public static ObscuredFloat ChargerDamageMaxMultiplier = 1.2f;						// additional damage multiplier of perfect attacks with charger powerup
	
	// PR calculations
	public static ObscuredInt Tier = 3; 												// range between 0-if random attacks from fist pattern is won and lost instantly- and 3.
	public static ObscuredFloat MaxStatValue = 200;										// max stat value for player 

	// Diamonds
	public static ObscuredInt FreeDiamondsCount = 3; 									// how many free diamonds to receive at first run	
	/// <summary>
	/// Stored as a float, so the price is an approximate value and not an exact decimal amount.
	/// </summary>
	public static ObscuredFloat PurchasedDiamondsPrice = 0.99f;

	// Initial currencies after fresh install
	public static ObscuredInt InitialDiamonds = 4;
	public static ObscuredInt InitialCoins = 40000;
	
	public static ObscuredInt SharePrizeCoins = 5000;									// Social post prize in coins
	
	// energy native wait times
	public static float 	EnergyRemoveBarWaitTime = 0.6f;
	/// <summary>
	/// In seconds, so 420 is 7 minutes.
	/// </summary>
	public static ObscuredInt EnergyBarRefillTime = 420;								// total refill time in seconds
	public static ObscuredInt EnergyMaxBars = 6;										// total number of energy bars
	public static ObscuredInt FillEnergyPrice = 1;										// fill up the energy bar price in coins
	
	/// <summary>
	/// Holds DateTime.MinValue until assigned. It is not saved to PlayerPrefs here.
	/// </summary>
	public static System.DateTime IdleTime;
  	
	// idle capsule machine native wait times
	public static ObscuredInt CapsuleMachineWaitTime = 720;								// capsule machine wait time for a free spin
	public static ObscuredInt CapsuleMachineMaxSpins = 13;
	
	// idle social post native wait times
	public static ObscuredInt TWRePostWaitTime = 86400;									// Twitter wait time for re-posting
	public static ObscuredInt FBRePostWaitTime = 86400;									// Facebook wait time for re-posting
	
	// Upgrade parts native wait times
	// 00 - Samurai, 01 - Aztec, 02 - Spartan, 03 - Viking, 
	// 04 - Bull, 05 - Rhino, 06 - Shark, 07 - Polar
	// 08 - Aldebaran, 09 - Rigel, 10- Pollux, 11 - Unuk
	public static ObscuredInt[] UpgradePartWaitTime 			= {
																-1,		// level 0
																-1,		// level 1
																900,	// level 2
																1200,	// level 3
																1800,	// level 4
																2400,	// level 5
																3000,	// level 6
																3600,	// level 7
																3600	// level 8
	};
	public static ObscuredInt UPDeliveryDiamondsPrice = 1;								// price in diamonds for instant delivery
	
	// refill broken/empty lifebar
	public static ObscuredInt RefillLifeBarCostCoins = 2000;
	
	// stats and results screen
	public static float WaitTimeBeforeResultsScreen = 3.5f;
	
	// PR bonus will increase faster or slower based on enemy difficulty
	public static ObscuredFloat DiffPRMultiplier01_SureLose = 0.8f;
	public static ObscuredFloat DiffPRMultiplier02_Easy = 1.0f;
	public static ObscuredFloat DiffPRMultiplier03_Medium = 1.2f;
	public static ObscuredFloat DiffPRMultiplier04_Hard = 1.5f;
	public static ObscuredFloat DiffPRMultiplier05_Extreme = 1.7f;
	public static ObscuredFloat DiffPRMultiplier06_SureLose = 1.8f;
	
	// PR earned when winning or loosing
	public static ObscuredInt WinBonus = 2000;
	public static ObscuredInt LooseBonus = 200;
	/// <summary>
	/// Plain static state that starts at 0 on every launch and is not saved by this class.
	/// </summary>
	public static ObscuredInt MostConsecutiveWins = 0;
	public static ObscuredInt ConsecutiveLoses = 0;
	
	// either a punch/kick hit via SpecialAttacks (PowerUps)
	public static ObscuredFloat SpecialDefense = 0.1f;
	public static ObscuredFloat SpecialPower = 0.1f;

	// Used only for social post reward Toy 
	public static Champion DefaultChampion = Champion.Aztec; 

	// SKILL ENUMS
	public enum PlayerSkill { Rookie, Good, Pro };
	/// <summary>
	/// PlayerSkill has three values, Rookie being 0, so this also equals default(PlayerSkill).
	/// </summary>
	public static PlayerSkill DefaultSkill = PlayerSkill.Rookie;
	
	// PR BASED ROUNDS
	public static ObscuredInt ProgressionRound_ChargerEnabled_RadialFill = 1;
	public static ObscuredInt ProgressionRound_ChargerEnabled_CircleScale = 5;
	public static ObscuredInt ProgressionRound_SwiperEnabled = 2;
	public static ObscuredInt ProgressionRound_DotsEnabled = 3;
	public static ObscuredInt ProgressionRound_RadarEnabled = 4;
	public static ObscuredInt ProgressionRound_Timing_Circles = 3;
	public static ObscuredInt ProgressionRound_Timing_Bar = 1;
	
	// PLAER PREFS
	public static string PlayerPrefs_Version = "01"; 
	public static string PlayerPrefs_Subversion = "005";
	
	// Attack damages
	public enum AttackType { Combo, Perfect, Special, Other }
	
	// Gesture types
	public enum GestureType { Swipe = 0, RapidSwipe, RapidTap, DotConnect, Radar }
	/// <summary>
	/// The values run in order from Tri at 0 to Star at 6, so inserting one shifts every later
	/// value.
	/// </summary>
	public enum DotConnectType { Tri = 0, Quad, Penta, Hexa, ZigZagSmall, ZigZagBig, Star }
	
	// gameplay parts
	public enum CharacterType { Player, Enemy }
	/// <summary>
	/// Six parts from 0 to 5. Used as the identifiers that make up per-part save keys, so
	/// reordering changes which saved entry a part reads.
	/// </summary>
	public enum UpgradePart { Helmet = 0, Torso, LeftArm, RightArm, LeftLeg, RightLeg }
	public enum SpecialType { Special01 = 0, Special02, Special03_Shield, Special04_Power }

	// avatar stats types used in other modes/stages
	public enum AvatarStatType { Defense = 0, Attack, Speed, Weapon }
	public enum ChargerType { CircleScale = 0, RadialFill, Elixir}
	public enum SwiperType { Simple = 0, Charger, Sequence, None }

	// pie, timer, life one time tutorial popups
	public enum TutorialType
	{ 
		IntroPie = 0, 
		IntroTimer, 
		IntroLife, 
		IntroPerfectMoves, 
		IntroSpecialsAttacks,
		IntroSpecialsAttacks_AutoEquipped, 
		IntroSwitcher, 
		IntroPickups,
		RapidTap,
		/// <summary>
		/// None is last, so it is the count of real tutorial types. Inserting before it moves
		/// None's value.
		/// </summary>
		None 
	};
	public enum TutorialPopupType { TooEarly = 0, TooLate, OverTapping, None }

	// players skill difficulty
	public enum Difficulty { SureWin = 0, Easy, Medium, Hard, Extreme, SureLose };

	// Pie Timing
	public enum PieTimingState { Miss = 0, Good, Perfect }
		
	// sequential logic element prefab file format in Resources folder
	public enum TimingMechanicType { Pies = 0, Circles, TimingBar };
	public enum TimingState { Early = 0, Good, Perfect, Late };

	// game modes and states
	public enum GameMode { Survival = 0, DuoFight, TrioFight, QuartetFight, Undefined }
	public enum GameState { GetReady = 0, Fight, Winner, Looser, Perfect }

	// background music
	public enum MusicMode { Comics = 0, MainMenu, Stats, Winner, Loser, Gameplay, VSPrelude, None }

	// toys store items
	public enum ToyFamily { TechnoTitans = 0, SmashHeads, BadBots, All }
	/// <summary>
	/// The family comments mark blocks of four: 0 to 3, 4 to 7 and 8 to 11, matching the ToyFamily
	/// order before All.
	/// </summary>
	public enum Champion 
	{
		// TechnoTitans 
		Samurai = 0, Aztec, Spartan, Viking, 
		// SmashHeads
		Bull, Rhino, Shark, Polar, 
		// BadBots
		Aldebaran, Rigel, Pollux, Unuk
	}
	/// <summary>
	/// The single-champion values sit four above their Champion counterparts because of Any, TT, SH
	/// and BB in front, e.g. Samurai is 0 in Champion but 4 here. A plain cast between the two
	/// enums does not map one to the other.
	/// </summary>
	public enum OpponentType { 
		Any = 0, TT, SH, BB, 
		// TechnoTitans 
		Samurai, Aztec, Spartan, Viking, 
		// SmashHeads
		Bull, Rhino, Shark, Polar, 
		// BadBots
		Aldebaran, Rigel, Pollux, Unuk
	};
	
	// top and bottom botton stage select screen
	public enum BottomButtonType 
	{ 
		/// <summary>
		/// Unlike ScreenType, these are sequential values rather than bits, so they are not meant
		/// to be combined.
		/// </summary>
		Undefined = 0x00,
		MainMenu  = 0x01,
		Stage 	  = 0x02,
		Results   = 0x03,
		Upgrade   = 0x04
	}
	
	/// <summary>
	/// Each value is a distinct bit, so screens can be combined with bitwise OR. No member is 0, so
	/// default(ScreenType) matches none of them.
	/// </summary>
	public enum ScreenType 
	{ 
		MainMenu    = 0x01,
		Stage 	    = 0x02,
		Results     = 0x04,
		EventSelect = 0x08,
		ToyStore    = 0x10
	}
	
	public enum CapsuleRandomItemType 
	{ 
		Coins = 0x00,
		Diamond,
		Energy,
		Upgrade,
		Reskin,
		Powerup,
		Prop,
		LifeBar
	}
	
	public enum HudFloatingTextType 
	{ 
		FirstHit = 0x00, 
		ComboMove,
		PerfectMove,
		SpecialAttack,
		ExtraDefense,
		ExtraDamage 
	}
	
		
	public enum ReplaceStringType
	{
		SelectedChampion = 0x00,
		XXXPointsAway,
		XXXCoinsAway,
		XXXDiamondsAway,
		XXXDiamondsMissing,
		XXXDiamondsMissingForToy,
		XXXCoinsMissingForToy

	}
	
	public enum SettingsType 	  
	{
		Music = 0, 
		SoundFx, 
		Notifications
	}
	
	
	public enum CurrencyType
	{
		Coins = 0x00,
		Diamonds
	}
	
	public enum ResultsStatType 
	{
		ComboMove = 0x00, 
		PerfectMove, 
		SpecialAttack, 
		PerfectDefense, 
		FirstHitBonus, 
		TimeBonus, 
		WinnerOrLooser, 
		Total
	}
	
	public enum LevelType 
	{
		Desk = 0x00,
		Floor,
		KidRoom
	}
	
	public enum DialogCardType 
	{	
		UseDialogCard = 0x00, 
		UseOpponentCard, 
		UsePlayerCard
	}
	
	public enum FormatStyle 
	{
		/// <summary>
		/// AsIs is 0, so an unset FormatStyle leaves text unchanged.
		/// </summary>
		AsIs = 0x00,
		UpperCase,
		LowerCase
	}
	
	public enum SfxType
	{
		BuyWithCoins = 0x00,
		BuyWithDiamonds,
		EnergyRemove,
		EnergyAdd
	}
	
	public enum ShooterSide { Left = 0, Right, Center }


	public enum DropType	// matches with LootContainer gameobject names
	{
		Coinx50 = 0,
		Diamondx1,
		Energyx1
	}
	
	public enum SupplyTypes
	{
		Blueprint = 0,
		
		// materials
		Mat_Fossile,
		Mat_BrickPile,
		Mat_BurningMeteor,
		Mat_CarbonFiber,
		Mat_Diamond,
		Mat_DrippingStone,
		Mat_Flask,
		Mat_Feather,
		Mat_Cog,
		Mat_Gears,
		Mat_MineralHeart,
		Mat_Circuitry,
		Mat_Processor,
		Mat_Ram,
		Mat_Rock,
		Mat_RuneStone,
		Mat_Stalagtite,
		Mat_StoneBlock,
		Mat_StonePile,
		Mat_StoneSphere,
		Mat_StoneTablet,
		
		// tools
		Tool_Anvil,
		Tool_Drill,
		Tool_Hammer,
		Tool_MagnifyingGlass,
		Tool_Pincers,
		Tool_Scales,
		Tool_Scalpel,
		Tool_Screwdriver,
		Tool_Wrench,
		Tool_ThermometerScale,
		Tool_Tinker,
		
		// processes
		Process_Acid,
		Process_Aerosol,
		Process_Energise,
		Process_Flamer,
		Process_Radioactive,
		Process_Water,
		Process_Laser,
		Burger,
		HotDog
	}
	
	public enum TextBoxType
	{
		NotEnoughDiamonds = 0,
		NotEnoughCoins,
		BatteryIsEmpty,
		LifeRefill_AlreadyFull01,
		LifeRefill_AlreadyFull02,
		LifeRefill_AlreadyFull03,
		LifeRefill_AlreadyFull04,
		LifeRefill_AlreadyFull05,
		ToysStore_CanBuy,
		ToysStore_CanDeliver,
		Stage_CanUpgrade,
		Stats_Defense,
		Stats_Attack,
		Stats_Speed,
		Stats_Weapon,
		Special_Attacks,
		Skill_Level,
		LevelUp_ForDiamonds,
		PR_Explanation,
		WaitOneDayFBLike,
		WaitOneDayFBPost,
		WaitOneDayTWPost,
		AlreadyFBLike,
		Special_Attacks_Free,
		CapsuleMachine,
		FightsConsumeBattery,
		MissingXXXDiamonds,
		MissingXXXCoinsForToy,
		MissingXXXDiamondsForToy,
		ToyStoreStats_Defense,
		ToyStoreStats_Attack,
		ToyStoreStats_Speed,
		ToyStoreStats_Weapon,
		UpgradeLevel,
		UpgradeCurrency
	}
	
	public enum DialogStyle { AutoDetect = 0, Single, Double, Triple, LevelUp }
	
	public enum DialogType 
	{
		// normal dialogs sorted typically by play flow
		D00_ProveYouCanFight = 0,
		D00_ProveYouCanFight_1,
		D00_ProveYouCanFight_2,
		D01_BuyAToy,
		D02_NowItsForReal,
		D03_YouNeedUpgrades,
		D03_SeeUpgradesIncreaseStats,
		D06_TryANewSKin,
		D11_GetUpgradesOrBeatenAgain,
		D12_TryAMorePowerfulSkin,
		D13_LevelUpFreeDiamonds,
		D14_LetsSeeWhatYouAreMadeOf,
		
		// dynamic dialogs that do not show opponent or player mugshot
		DXX_SureLoose,
		DXX_FightBB,
		DXX_FightDuo,
		DXX_FightQuad,
		DXX_DefeatLastRound,
		DXX_CapsuleMachine,
		DXX_FreeSamurai,
		
		Unknown
	}
	
	
	// 0 to 11 rounds for Tutorial which has dedicated flows 
	// and VS Battles are every 3 round starting with round 12
	// increment by 3 all the other classic battles
	public enum Rounds	
	{
		// TutorialRound00 - TutorialRound07
		TutorialRound00_FTUETiming = 0,
		TutorialRound01_FTUEPickups,
		TutorialRound02_FTUESwitcher,
		TutorialRound03_FTUESureLose,
		TutorialRound04_FTUESureWin,
		TutorialFreePowerups,
		TutorialCapsule,
		TutorialReskins,
		
		/// <summary>
		/// Explicit values break the sequence: 8 and 10, 11 are not named, and FightQuad jumps to
		/// 70. Inserting a member above FightBB shifts only the implicit tutorial values.
		/// </summary>
		FightBB = 9,		// free fight bb unlocks
		FightDuo = 12,		// free fight duo no unlocks
		FightQuad = 70		// free fight quad unlocks Orion 
	}

	public enum RoundId { R00_Round1 = 0, R01_Round2, R02_Round3, R03_Round4, R04_Round5, R05_Round6 }
	
	public static int RoundsToWaitBeforeNextBuyPopup = 2;
	/// <summary>
	/// Static and not saved, so it resets to 0 each time the app starts.
	/// </summary>
	public static int BuyPopupCancelCount = 0;				// when player taps-on popup-off again and again without doing anything
	public static bool CanShowBuyPopups = false;			// used for tutorial FTUE only to disable popup ads
		
	// tutorial, selected champion and enemy mugshots
	public static int MinRoundForDrops = 1;							// starts as of tutorial 3rd round
	public static int FreeSwitcherRound = 2;						// first switch round at tutorial 2 round
	public static int FreeSpecialAttacksRoundId = 5;				// first free specials after tutorial
	public static int MinRoundToShowSpecialButtons = 5;
	public static int TutorialSureWinRound = 4;						// first win happens at tutorial 4 round
	public static int TutorialNodesCount = 6;						// number of tutorial rounds
	public static int MinRoundToConsumeEnergy = 2;					// when to start consuming battery bars
	/// <summary>
	/// Evaluates once at type initialization to 6 - 1 = 5. Changing TutorialNodesCount later at
	/// runtime does not update it, and TutorialNodesCount must stay declared above this line or
	/// this reads 0 and gives -1.
	/// </summary>
	public static int AutoRefillLifeBarsUntilRoundId = TutorialNodesCount - 1; 	// stop auto refilling the life bar
	
	// magic numbers for pick-up free switcher
	public static int NumGamesToShowTutorialPopups = 2;		// popups beyond Tutorial
	public static int MaxExtremeDifficultyPopups = 5;
	public static Champion FreeSwitcherCharacter01 = Champion.Spartan;
	public static Champion FreeSwitcherCharacter02 = Champion.Viking;
	public static int AppRateLaterWaitRounds = 5;
	public static int AppRateNeverWaitRounds = 20;
	
	// dialog, razor, pie ids
	public static string RateDialogId = "rate_dialog"; 						// razor - rate app dialog id
	public static string FBShareDialogId = "FBShare_dialog"; 				// razor - facebook share dialog id
	public static string FBShareLvlUpDialogId = "FBShareLvlUp_dialog";			// razor - facebook share level-up dialog id
	public static string FBPost_ErrorId = "FBPost_Error"; 					// razor - facebook share error post
	/// <summary>
	/// Kept obscured like the fight balance values, so it changes only through code.
	/// </summary>
	public static ObscuredInt NumAttackPatterns = 4; 							// pie - attack patterns types
	
	// feedback messages
	public static string TwitterMsgPostFeedback = "Thanks for posting on Twitter!"; 				
	public static string FacebookMsgPostFeedback = "Thanks for posting on Facebook!"; 				
	public static string FacebookAlreadyLikeFeedback = "Thanks for already Liking us on Facebook!"; 				
	public static string FacebookLikeFeedback = "Thanks for Liking us on Facebook!"; 				
	public static string ConnectionErrorMsg = "Cannot connect to Servers. Please check your internet connection and try again.";
	
	
	
	/// <summary>
	/// Twelve entries, equal to NUM_MAX_CHAMPIONS and in the same order as the Champion enum.
	/// Adding a champion means extending both together.
	/// </summary>
	public static string[] ChampionNames = new string[]{
		"Machine Kyo",
		"Zuma Wing", 
		"Ultronidas",
		"Erik Bolt",
		"Stomper",
		"Rocker",
		"Striker",
		"Driller",
		"Orion",
		"Rigel",
		"Pollux",
		"Unuk"
	};

	public static GameMode DefaultGameMode = GameMode.Survival;

	
	public static ObscuredFloat RunnerFasterMultiplier = 1.01f;
	public static ObscuredFloat RunnerMinTimeScale = 1.05f;
	public static ObscuredFloat RunnerMaxTimeScale = 1.2f;
	
	public static ObscuredFloat WinLevelProgress_NewRounds = 0.2f;
	public static ObscuredFloat WinLevelProgress_OldRounds = 0.1f;

	// Player Prefs

	// Energy
	public static string PlayerPrefs_EnergyUsedTime = ProfileVersion + "EnergyUsedTime";	
	/// <summary>
	/// The name carries its own suffix after the profile prefix, so only this key changes if the
	/// suffix does, independent of ProfileVersion.
	/// </summary>
	public static string PlayerPrefs_EnergyBarsCount = ProfileVersion + "EnergyBarsCountv02";	
	public static string PlayerPrefs_Coins = ProfileVersion + "Coins";	
	public static string PlayerPrefs_Diamonds = ProfileVersion + "Diamonds";	
	
	// Ranking
	public static string PlayerPrefs_GamesEnded = ProfileVersion + "GamesEnded";	
	public static string PlayerPrefs_RoundId = ProfileVersion + "RoundId";	
	public static string PlayerPrefs_ReachedRoundId = ProfileVersion + "ReachedRoundId";	
	public static string PlayerPrefs_Level = ProfileVersion + "Level";	
	public static string PlayerPrefs_LevelProgress = ProfileVersion + "LevelProgress";	
	
	// Rate App
	public static string PlayerPrefs_AppRated = ProfileVersion + "AppRated";	
	public static string PlayerPrefs_AppWaitRounds = ProfileVersion + "AppRateLater_WaitRounds";	 	
	
	// Toyboxes
	public static string PlayerPref_UpgradePartsPurchaseTimePrefix = ProfileVersion + "UpgradePartPurchaseTime_";	
	public static string PlayerPref_ToyBoxPurchaseTimePrefix = ProfileVersion + "ToyBoxPurchaseTime_";	
	public static string PlayerPrefs_TBIsPurchasedPrefix = ProfileVersion + "ToyBoxIsPurchase_";	
	
	// upgrade and skin parts
	public static string PlayerPrefs_OwnedReskinsPrefix = ProfileVersion + "OwnedReskin_";
	public static string PlayerPrefs_UpgradePartsLvlPrefix = ProfileVersion + "UpgradePartLvl_";
	public static string PlayerPrefs_EquippedSpecialsPrefix = ProfileVersion + "EquippedSpecials_";
	public static string PlayerPrefs_EquippedReskinPrefix = ProfileVersion + "EquippedReskins_";
	
	// Tutorial and other dialog boxes
	public static string PlayerPref_ShownDialogPrefix = ProfileVersion + "ShownDialog_";
	public static string PlayerPrefs_ShownTutorialBoxPrefix = ProfileVersion + "TutorialBox_";
	public static string PlayerPrefs_ShownTextBoxPrefix = ProfileVersion + "TextBox_";
	
	// Number of stars earned per game-mode
	public static string PlayerPref_StarsPrefix = ProfileVersion + "Stars_";

	// Broken Life Bar
	public static string PlayerPrefs_LifeBarPrefix = ProfileVersion + "LifeBars_";
	
	// Settings of sound, music, notifications
	public static string PlayerPrefs_Settings_Music = ProfileVersion + "Settings_Music"; 	
	public static string PlayerPrefs_Settings_SoundFx = ProfileVersion + "Settings_SoundFx";	
	public static string PlayerPrefs_Settings_Notifications = ProfileVersion + "Settings_Notifications";	
	
	public static string PlayerPrefs_NumExtremeDifficultyPopups = ProfileVersion + "NumExtremeDifficultyPopups";		
  	public static string PlayerPrefs_FBLiked = ProfileVersion + "FBLiked";						// if FB page was liked once by player then do not show popup anymore
  	public static string PlayerPrefs_FBPostLastTime = ProfileVersion + "FBPostLastTime_";		
  	public static string PlayerPrefs_TWPostLastTime = ProfileVersion + "TWPostLastTime_";		
	
	
	public static string PlayerPrefs_HasShownMyToysTutorialPrefix = ProfileVersion + "HasShownMyToysTut_";
	
	public static string PlayerPrefs_CapsuleMachineLockedTime = ProfileVersion + "CapsuleMachineLockedTime_";
	public static string PlayerPrefs_CapsuleMachineNumSpins = ProfileVersion + "CapsuleMachineNumSpins";
	public static string PlayerPrefs_CapsuleMachineNumSpinsGlobal = ProfileVersion + "CapsuleMachineNumSpinsGlobal";
	public static string PlayerPrefs_HasShownTimingMechanicsTutorialPrefix = ProfileVersion + "TimingMechanicsTut_";
	public static string PlayerPrefs_HasShownGestureTutorialPrefix = ProfileVersion + "GestureTut_";
	
	/// <summary>
	/// Same ProfileVersion prefix as every key here, so a version bump also stops reading this
	/// flag.
	/// </summary>
	public static string PlayerPrefs_BigBar = ProfileVersion + "BigBar";	// flyer collected
	
	// Achievements
	public static string PlayerPrefs_AchStars1 = ProfileVersion + "Ach_Stars1";
	public static string PlayerPrefs_AchStars2 = ProfileVersion + "Ach_Stars2";
	public static string PlayerPrefs_AchStars3 = ProfileVersion + "Ach_Stars3";
	
	public static string PlayerPrefs_AchMovesCombos = ProfileVersion + "Ach_MovesCombos";
	public static string PlayerPrefs_AchMovesPerfects = ProfileVersion + "Ach_MovesPerfects";
	public static string PlayerPrefs_AchMovesSpecials = ProfileVersion + "Ach_MovesSpecials";
	
	public static string PlayerPrefs_AchBonusPerfectDefense = ProfileVersion + "Ach_BonusPerfectDefense";
	public static string PlayerPrefs_AchBonusFirstHit = ProfileVersion + "Ach_BonusFirstHit";
	public static string PlayerPrefs_AchBonusTime = ProfileVersion + "Ach_BonusTime";
	public static string PlayerPrefs_AchBonusLose = ProfileVersion + "Ach_BonusLose";
	
	public static string PlayerPrefs_AchBuyToys = ProfileVersion + "Ach_BuyToys";
	public static string PlayerPrefs_AchBuyPowerUps = ProfileVersion + "Ach_BuyPowerUps";
	public static string PlayerPrefs_AchBuySuits = ProfileVersion + "Ach_BuySuits";
	
	public static string PlayerPrefs_OwnedToyPiecesPrefix = ProfileVersion + "OwnedPiece_";
	public static string PlayerPrefs_ToyBuiltPrefix = ProfileVersion + "ToyBuilt_";
	public static string PlayerPrefs_AwardedCoinsToBuyMK = ProfileVersion + "AwardedCoinsToBuyMK";

	// returns the text in the requested letter case
	public static string ApplyFormatStyle(string text, FormatStyle formatStyle)
	{
		string result = string.Empty;
		
		switch (formatStyle)
		{
			case FormatStyle.UpperCase:
				// ToUpper and ToLower without arguments follow the current culture, so the same
				// text can come out differently on devices with different language settings.
				result = text.ToUpper();
				break;
			case FormatStyle.LowerCase:
				result = text.ToLower();
				break;
			case FormatStyle.AsIs:
				result = text;
				break;
			default:
				Debug.LogError("not implemented formatStyle " + formatStyle.ToString());
				break;
		}
		
		return result;
	}
}
