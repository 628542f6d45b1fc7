/*
 * Runs one timed fight between the player and enemy fighters that AvatarSwitcherGame supplies.
 * ResetVars puts every counter, flag and helper manager back to its starting state and leaves the
 * clock stopped. OnStartGame then sets updateCountdown, after which Update counts the timer down,
 * raises timing prompts at fixed intervals, swaps in the next ladder enemy and ends the fight when
 * the timer reaches zero. OnGameOver is a coroutine that records the round just played, awards
 * stars and advances the round on a win or at SureLose difficulty, waits in real time and then
 * shows results. PlayAction turns a timing result into an attack.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Game : MonoBehaviour
{
    public bool startWithSelected = false;

    GameObject playerFace;
    GameObject enemyFace;

    /// <summary>
    /// Counter exposed through HitCount; within this class it is only set back to zero in
    /// ResetVars.
    /// </summary>
    int hitCount;

    [SerializeField]
    GameObject playerContainer;

    [SerializeField]
    GameObject enemyContainer;

	// Increments each time the next enemy of the ladder is switched in
	private  int currentEnemyId = 0;
	
    /// <summary>
    /// Becomes true only after the real-time delay in OnGameOver, when the results screen opens;
    /// ResetVars clears it.
    /// </summary>
    private bool showingStats;

	/// <summary>
	/// Gets a value indicating whether IsShowingStats.
	/// </summary>
    public bool IsShowingStats
    {
        get { return showingStats; }
    }

    private bool gameOver;

	/// <summary>
	/// Gets a value indicating whether IsGameOver.
	/// </summary>
    public bool IsGameOver
    {
        get { return gameOver; }
    }

    private bool winner;
	
	/// <summary>
	/// Gets a value indicating whether IsWinner.
	/// </summary>
    public bool IsWinner
    {
        get { return winner; }
    }
	/// <summary>
	/// Gets the currentEnemyId.
	/// </summary>
	public int CurrentEnemyId {
		get {
			return currentEnemyId;
		}
	}

    /// <summary>
    /// Snapshot taken at the start of OnGameOver, before RoundId is incremented, so it describes
    /// the round that just ended.
    /// </summary>
    private Const.Difficulty lastRoundDifficulty;
	
	/// <summary>
	/// Returns the difficulty of the previous round
	/// </summary>
	/// <value>
	/// Const.Difficulty value
	/// </value>
    public Const.Difficulty LastRoundDifficulty
    {
        get { return lastRoundDifficulty; }
    }
	
	/// <summary>
	/// Captured before the increment: winning round 4 leaves LastRoundId at 4 while GlobalVars
	/// RoundId moves on to 5.
	/// </summary>
	private ObscuredInt _lastRoundId;
	
	/// <summary>
	/// Returns the round number of the previous round
	/// </summary>
    public ObscuredInt LastRoundId
    {
        get { return _lastRoundId; }
    }

	/// <summary>
	/// Set in OnGameOver by comparing RoundId with ReachedRoundId, both read before RoundId is
	/// incremented.
	/// </summary>
	private ObscuredBool _finishedANewRound;
	
	/// <summary>
	/// True if the player won the last round and hadn't played beyond this round ever
	/// </summary>
    public ObscuredBool FinishedANewRound
    {
        get { return _finishedANewRound; }
    }

	/// <summary>
	/// Shows whether which of any gesture is showing
	/// </summary>
	public bool IsShowingGesture
	{
		// Update reads this to hold back timing prompts while any of the four gesture managers is
		// on screen.
		get { return ChargerMgr.Instance.IsShowing() || SwiperMgr.Instance.IsShowing()
			|| UIRadarMgr.Instance.IsShowing() || DotConnectMgr.Instance.IsShowing; }
	}

    /// <summary>
    /// Cleared by OnStartGame; within this class it is set to true only through the property
    /// setter.
    /// </summary>
    private bool statsProcessed;
	
	/// <summary>
	/// Returns whether if the battle stats have already been processed (to avoid processing them more than once)
	/// </summary>
    public bool StatsProcessed
    {
        get { return statsProcessed; }
        set { statsProcessed = value; }
    }
    /// <summary>
    /// Flipped by TogglePause and cleared by ResetVars, which also sets the time scale back to 1.
    /// </summary>
    public bool paused = false;

    /// <summary>
    /// Seconds left in the fight. It starts at Const.FightTime, drops only while updateCountdown is
    /// true, and is clamped at 0 when time runs out.
    /// </summary>
    public float countdownTimer;
    /// <summary>
    /// Gates the whole fight branch of Update and CanPause; true from OnStartGame until OnGameOver
    /// or ResetVars clears it.
    /// </summary>
    bool updateCountdown;
	
    /// <summary>
    /// Elapsed fight seconds at which the next timing prompt falls due; each prompt moves it
    /// forward by Const.AttackPatternInterval.
    /// </summary>
    float nextMomentTime = 0f;

    public float DistanceBetweenChampions
    {
        // Uses world x positions only, while GetDistBetweenAvatars uses local x positions.
        get { return Mathf.Abs(Player.transform.position.x - Enemy.transform.position.x); }
    }

    public Vector3 CenterOfInterest       
    {
        // Midpoint of the two fighters' projectile target bones.
        get { return (Player.ProjectileTargetBone.position + Enemy.ProjectileTargetBone.position) * 0.5f; }
    }

    public int HitCount
    {
        get { return hitCount; }
        set { hitCount = value; }
    }

    public Fighter Player
    {
        // Read from AvatarSwitcherGame on every access rather than cached, so a fighter switched
        // in is seen at once.
        get { return AvatarSwitcherGame.Instance.Player; }
    }

    public Fighter Enemy
    {
        get { return AvatarSwitcherGame.Instance.Enemy; }
    }


    public Fighter GetOpponent(Fighter fighter)
    {
        // Any fighter other than the current Player, including one no longer active, gets Player
        // back.
        return (fighter == Player) ? Enemy : Player;
    }

	
	
	/// <summary>
	/// Marks game mode on GlobalVars, when one exists, and on NotificationMgr; OnDisable undoes
	/// both.
	/// </summary>
	void OnEnable() {
        if (GlobalVars.Instance)
            GlobalVars.Instance.SetOnGame(true);

        NotificationMgr.Instance.OnGame = true;
	}
	
	void OnDisable() {
        LevelMgr.Instance.HideAllLevels();
        // Puts the music object back at the origin, since UpdateAudioListenerPos keeps moving it
        // between the fighters during play.
        if (MusicMgr.Instance) MusicMgr.Instance.gameObject.transform.position = Vector3.zero;
        if (GlobalVars.Instance) GlobalVars.Instance.SetOnGame(false);
        NotificationMgr.Instance.OnGame = false;
	}

    private static Game _instance = null;

    /// <summary>
    /// Found in the scene on first use and cached; it stays null if no Game exists, because nothing
    /// is ever created here.
    /// </summary>
    public static Game Instance     // Returns the static instance of this script
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Game)) as Game;
            }

            return _instance;
        }
    }

	
    void Awake() {
	}

    /// <summary>
    /// Life bars are refilled only for rounds up to Const.AutoRefillLifeBarsUntilRoundId. Avatars
    /// are registered before the fighters are reset, because Player and Enemy are read from the
    /// switcher. updateCountdown is left false, so the fight stays frozen until OnStartGame runs.
    /// </summary>
    public void ResetVars()
    {
		if (GlobalVars.Instance && GlobalVars.Instance.RoundId <= Const.AutoRefillLifeBarsUntilRoundId) {
			GlobalVars.Instance.RefillAllPlayers();
		}
        AttachFx.DestroyAllFx();

		currentEnemyId = 0;
		
		if (GlobalVars.Instance) GlobalVars.Instance.SetOnGame(true);
		
		AvatarSwitcherGame.Instance.RegisterAvatars();
        HudListener.Instance.ResetVars();

		TimingMechanicReset();
		
		if (GlobalVars.Instance)
			GlobalVars.Instance.playerStats.Reset();
		
        hitCount = 0;
        
		showingStats = false;
		
        gameOver = false;
        winner = false;
        paused = false;
        countdownTimer = Const.FightTime;

        // The switcher is refreshed now, and the flag asks Update to refresh it once more on the
        // first frame the clock runs.
        needToRefreshSwitcher = true;
        AvatarSwitcherGame.Instance.Switcher.Refresh();
        updateCountdown = false;

        nextMomentTime = 0f;

        // Undoes any slow motion or pause left over from the previous fight.
        Time.timeScale = 1;

        HudListener.Instance.ResetTapTimes();

        Player.ResetVars(true);
        Enemy.ResetVars(true);

        GameFeedbackMgr.Instance.HideFeedback(Const.GameState.Looser);
        GameFeedbackMgr.Instance.HideFeedback(Const.GameState.Winner);

        AutoFrameCamera.Instance.ResetVars();
		
		if (MusicMgr.Instance) MusicMgr.Instance.ApplyMusicMode(Const.MusicMode.Gameplay);
    }

    void TimingMechanicReset()
    {
        TimingMechanicMgr.Instance.Reset();
    }

	
    void TimingMechanicActionMoment()
    {
        TimingMechanicMgr.Instance.Show();
    }

    void TimingMechanicPause()
    {
        TimingMechanicMgr.Instance.OnPause();
    }

    void TimingMechanicResume()
    {
        TimingMechanicMgr.Instance.OnResume();
    }

    /// <summary>
    /// Entered once, from Update, when the timer runs out. The order of steps matters: the round
    /// data is snapshotted, effects are cleared, the state flags and music are set, then the
    /// coroutine waits a frame before the HUD is hidden and the next-round decision is made.
    /// </summary>
    public IEnumerator OnGameOver(Const.GameState newGameState)
	{
		if (GlobalVars.Instance)
		{
			lastRoundDifficulty = GlobalVars.Instance.Difficulty;
			_lastRoundId = GlobalVars.Instance.RoundId;
			// Read before RoundId++ further down, so it refers to the round just played.
			_finishedANewRound = GlobalVars.Instance.RoundId == GlobalVars.Instance.ReachedRoundId;
		}
		
        SlowMotionMgr.Instance.CancelSlowMotion();
        FloatingTextMgr.Instance.ForceDestroyAll();

		// Clears pending avatar swaps so no fighter is switched in while the results play.
		AvatarSwitcherGame.Instance.queuedSwitchPlayer = false;
		AvatarSwitcherGame.Instance.queuedSwitchEnemy = false;
		
        gameOver = true;
        winner = (newGameState == Const.GameState.Winner);

		if (MusicMgr.Instance) {
			if (winner) MusicMgr.Instance.ApplyMusicMode(Const.MusicMode.Winner);       // Play sound FX on victory
	        else MusicMgr.Instance.ApplyMusicMode(Const.MusicMode.Loser);       // Play sound FX on loss
		}
		
		if (GlobalVars.Instance) GlobalVars.Instance.UpdateAppRateWaitRounds();

        // Set before the first yield so Update's countdown branch stops on the next frame;
        // otherwise the timer check would start this coroutine again every frame.
        updateCountdown = false;

        yield return new WaitForEndOfFrame();

        HudListener.Instance.HideHud();

		bool bNextRound = false;	
		// At SureLose difficulty a loss still moves on to the next round and earns stars.
		if (IsWinner || (GlobalVars.Instance && GlobalVars.Instance.Difficulty == Const.Difficulty.SureLose)) {
			bNextRound = true;
		}
		
        if (bNextRound)
        {
            CalculateStars();
            if (GlobalVars.Instance) GlobalVars.Instance.RoundId++;
        }
		
		// GamesEnded is counted only once the player has reached some round above 0.
		if (GlobalVars.Instance && GlobalVars.Instance.ReachedRoundId > 0)
			GlobalVars.Instance.GamesEnded++;
		
        GameFeedbackMgr.Instance.ShowFeedback(newGameState);

        // Measured in real time so the wait is neither stretched by slow motion nor stalled when
        // the time scale is 0.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + Const.WaitTimeBeforeResultsScreen)
        {
            yield return null;
        }

        Time.timeScale = 1.0f;
        showingStats = true;

        if (MusicMgr.Instance) MusicMgr.Instance.ApplyMusicMode(Const.MusicMode.Stats);
		
        HudListener.Instance.ShowResults();
        ResultsScreen.Instance.UpdateResults();
		
		// Ads are notified last, after the results screen has been filled in.
		AdMgr.OnGameOver();
	}

    /// <summary>
    /// Runs before RoundId++, so the stars are stored for the round just finished. Three stars need
    /// either at least 4 special plus perfect attacks, or full life during a tutorial round
    /// (RoundId &lt;= TutorialNodesCount - 1); they also need any one of: full life, the first-hit
    /// bonus, 5 or more seconds left, over half life, or the enemy at 0. For example, 4 specials
    /// with 30% life, 2 s left and the enemy at 0 still give 3. Two stars need at least 2 such
    /// attacks and either more than a third of full life or enemy life at most 0.1. Anything else
    /// gives 1.
    /// </summary>
    void CalculateStars()
    {
        if (!GlobalVars.Instance)
        {
            return;
        }

        ObscuredInt numSpecials = Player.GetNumAttacks(Const.AttackType.Special);
        ObscuredInt numPerfects = Player.GetNumAttacks(Const.AttackType.Perfect);
        ObscuredInt numSpecialAttacks = numSpecials + numPerfects;

        if ((numSpecialAttacks >= 4 || (Player.Life == Const.FightersLife && GlobalVars.Instance && GlobalVars.Instance.RoundId <= Const.TutorialNodesCount - 1)) && (Player.Life == Const.FightersLife || GlobalVars.Instance.playerStats.firstHitBonus || countdownTimer >= 5.0f || Player.Life > (Const.FightersLife * 0.5f) || Enemy.Life == 0))
        {
            // s3!

            GlobalVars.Instance.SetStars(GlobalVars.Instance.RoundId, 3);
        }
        else if ((numSpecialAttacks >= 2) && (Player.Life > (Const.FightersLife * 0.33f) || Enemy.Life <= 0.1f))
        {
            // s2!

            GlobalVars.Instance.SetStars(GlobalVars.Instance.RoundId, 2);
        }
        else
        {
            // s1!

            GlobalVars.Instance.SetStars(GlobalVars.Instance.RoundId, 1);
        }
    }

    /// <summary>
    /// Pausing is allowed only while the fight clock is running.
    /// </summary>
    public bool CanPause()
    {
        return updateCountdown;
    }

    /// <summary>
    /// Starts the fight: statsProcessed is cleared for the new result, the Fight banner is shown
    /// and the countdown begins.
    /// </summary>
    void OnStartGame()
    {
        statsProcessed = false;

        GameFeedbackMgr.Instance.ShowFeedback(Const.GameState.Fight);
        updateCountdown = true;
    }      
    
    void ActionMoment()
    {
        TimingMechanicActionMoment();
    }

    /// <summary>
    /// Keyboard shortcuts checked on every Update, whatever the fight state. Top-row digits act on
    /// the Player and keypad digits on the Enemy. F2 to F4 fire the player's projectiles, R resets
    /// the fight, and K or L set a fighter's life to 0 and then apply a hit.
    /// </summary>
    void TestAnims()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
            Player.Attack(Const.AttackType.Combo);

        if (Input.GetKeyDown(KeyCode.Keypad1))
            Enemy.Attack(Const.AttackType.Combo);

        if (Input.GetKeyDown(KeyCode.Alpha2))
            Player.Attack(Const.AttackType.Special);

        if (Input.GetKeyDown(KeyCode.Keypad2))
            Enemy.Attack(Const.AttackType.Special);

        if (Input.GetKeyDown(KeyCode.Alpha3))
            Player.Hit(true, false);

        if (Input.GetKeyDown(KeyCode.Keypad3))
            Enemy.Hit(true, false);

        if (Input.GetKeyDown(KeyCode.Alpha4))
            Player.Taunt();

        if (Input.GetKeyDown(KeyCode.Keypad4))
            Enemy.Taunt();

        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            // Random.Range with ints returns 0, 1 or 2, so i is 0, 0.5 or 1; the same value goes
            // to the action and the reaction so the two match.
            float i = UnityEngine.Random.Range(0, 3) / 2.0f;
            Player.FillerAction(i);
            Enemy.FillerReaction(i);
        }

        if (Input.GetKeyDown(KeyCode.Keypad5))
        {
            float i = UnityEngine.Random.Range(0, 3) / 2.0f;
            Enemy.FillerAction(i);
            Player.FillerReaction(i);
        }

        if (Input.GetKeyDown(KeyCode.Alpha6))
            Player.Hit(false, true);

        if (Input.GetKeyDown(KeyCode.Keypad6))
            Enemy.Hit(false, true);

        if (Input.GetKeyDown(KeyCode.Alpha8))
            Player.PlayFallBackAnimation();
        if (Input.GetKeyDown(KeyCode.Keypad8))
            Enemy.PlayFallBackAnimation();

        if (Input.GetKeyDown(KeyCode.Alpha9))
            Player.Death();
        if (Input.GetKeyDown(KeyCode.Keypad9))
            Enemy.Death();

        if (Input.GetKeyDown(KeyCode.F2))
            Player.GetComponent<ProjectileShooterListener>().OnShootLeft();
        if (Input.GetKeyDown(KeyCode.F3))
            Player.GetComponent<ProjectileShooterListener>().OnShootRight();
        if (Input.GetKeyDown(KeyCode.F4))
            Player.GetComponent<ProjectileShooterListener>().OnShootCenter();

        if (Input.GetKeyDown(KeyCode.R))
            ResetVars();


        if (Input.GetKeyDown(KeyCode.K))
        {
            Enemy.Life = 0;
            Enemy.Hit(false, false);
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            Player.Life = 0;
            Player.Hit(false, false);
        }
    }




    public float GetDistBetweenAvatars()
    {
        return Mathf.Abs(Player.transform.localPosition.x - Enemy.transform.localPosition.x);
    }

    /// <summary>
    /// TestAnims and the audio positioning run every frame. Everything else runs only while
    /// updateCountdown is true.
    /// </summary>
    void Update()
    {
        TestAnims();

        if (updateCountdown)
        {
            float distance = GetDistBetweenAvatars();

            // bMomentDue compares elapsed fight time against nextMomentTime. If any other condition blocks
            // the prompt, nextMomentTime is not advanced, so the prompt fires on the first frame
            // that all conditions clear.
            ObscuredBool bMomentDue = Const.FightTime - countdownTimer >= nextMomentTime;
            ObscuredBool bInRange = distance <= KeepDistance.Instance.MaxDist;
            ObscuredBool bNotSpecialAttack = !Player.IsSpecialAttack();
            ObscuredBool bNotPerfectAttack = !Player.IsPerfectAttack();
            ObscuredBool bNotComboAttack = !Player.IsComboAttack();
			ObscuredBool bNoTimingMechanic = !TimingMechanicMgr.Instance.IsShowing;
			ObscuredBool bNoGesture = !IsShowingGesture;

            if (bMomentDue && bInRange && bNotSpecialAttack && bNotPerfectAttack && bNotComboAttack && bNoTimingMechanic && bNoGesture)
            {
                nextMomentTime += Const.AttackPatternInterval;
                ActionMoment();
            }

            // Time.deltaTime is scaled, so the clock stops while paused (time scale 0) and runs
            // slower in slow motion.
            countdownTimer -= Time.deltaTime;

            if (countdownTimer <= 0)
            {
                countdownTimer = 0;

                // A tie on life counts as a player win.
                if (Player.Life < Enemy.Life)
                {
                    StartCoroutine(OnGameOver(Const.GameState.Looser));
                    Player.Looser();
                    Enemy.Winner();
                }
                else
                {
                    StartCoroutine(OnGameOver(Const.GameState.Winner));
                    Player.Winner();
                    Enemy.Looser();
                }
            }
            else if (MoreEnemiesInList() && !AvatarSwitcherGame.Instance.queuedSwitchEnemy && countdownTimer < (Const.FightTime - 8 * (currentEnemyId + 1))) {
                Const.Champion championToUse = GetNextEnemyChampion();
				
                SwitchCharacter(championToUse, Const.CharacterType.Enemy);
				currentEnemyId++;
            }

            // Performs, once, the deferred switcher refresh that ResetVars requested.
            if (needToRefreshSwitcher) {
                needToRefreshSwitcher = false;
                AvatarSwitcherGame.Instance.Switcher.Refresh();
            }
        }
    
        UpdateAudioListenerPos();
    }

    void UpdateAudioListenerPos() {
        if (Player && Enemy) {
            Vector3 playerPos = Player.transform.position;
            Vector3 enemyPos = Enemy.transform.position;
            Vector3 newMusicSourcePos = Vector3.zero;
            // Only x is set, to the midpoint between the fighters; y and z stay 0.
            newMusicSourcePos.x = playerPos.x + (enemyPos.x - playerPos.x)/2f;
            
            if (MusicMgr.Instance)
                MusicMgr.Instance.gameObject.transform.position = newMusicSourcePos;
        }
    }

    bool MoreEnemiesInList()
    {
		// Without GlobalVars the count is 1, so no enemy is ever switched in.
		int numOpponents = (GlobalVars.Instance) ? GlobalVars.Instance.Ladder.numOpponents : 1;
        // With 3 opponents this is true for ids 0 and 1, which allows at most two switches.
        return currentEnemyId < (numOpponents - 1);
    }

    Const.Champion GetCurrentEnemyChampion()
    {
        return GlobalVars.Instance.Ladder.GetChampion(currentEnemyId);
    }

    Const.Champion GetNextEnemyChampion()
    {
        return GlobalVars.Instance.Ladder.GetChampion(currentEnemyId + 1);
    }

    /// <summary>
    /// Pausing freezes time and the timing mechanic. If a tutorial popup is showing when unpausing,
    /// the paused flag clears but the time scale and timing mechanic are left as they are.
    /// </summary>
    public void TogglePause()
    {
        paused = !paused;

        if (paused)
        {
            TimingMechanicPause();
            Time.timeScale = 0f;
        }
        else if (!UITutorialPopupMgr.Instance.IsShowing)
		{
            // Resumes at the slow-motion target scale when slow motion is active, otherwise at
            // normal speed.
            Time.timeScale = (SlowMotionMgr.Instance.InSlowMotion) ? SlowMotionMgr.Instance.TargetTimeScale : 1;
            TimingMechanicResume();
        }
    }

    /// <summary>
    /// Set by ResetVars and consumed by the first counting frame in Update.
    /// </summary>
    private bool needToRefreshSwitcher = false;
	
    public void SwitchCharacter(Const.Champion champion, Const.CharacterType characterType)
    {
        AvatarSwitcherGame.Instance.SwitchToChampion(champion, characterType);
    }

    public void CameraShake()
    {
    }

    /// <summary>
    /// Early and Late results make the enemy attack: a special if a random value in [0, 1] is at
    /// most Const.EnemySpecialAttackChance, otherwise a combo. A Good result gives the player a
    /// combo and Perfect gives the player a special.
    /// </summary>
    public void PlayAction(Const.TimingState timingState)
    {
        switch (timingState)
        {
            case Const.TimingState.Early:
                if (Enemy)
                {
                    float rand = UnityEngine.Random.Range(0, 1f);
                    if (rand <= Const.EnemySpecialAttackChance)
                        Enemy.Attack(Const.AttackType.Special);
                    else
                        Enemy.Attack(Const.AttackType.Combo);
                }
                break;
            case Const.TimingState.Good:
                if (Player)
                    Player.Attack(Const.AttackType.Combo);
                break;
            case Const.TimingState.Perfect:
                if (Player)
                    Player.Attack(Const.AttackType.Special);
                break;
            case Const.TimingState.Late:
                if (Enemy)
                {
                    float rand = UnityEngine.Random.Range(0, 1f);
                    if (rand <= Const.EnemySpecialAttackChance)
                        Enemy.Attack(Const.AttackType.Special);
                    else
                        Enemy.Attack(Const.AttackType.Combo);
                }
                break;
            default:
                Debug.LogError("TimingState undefined");
                break;
        }
    }

	
	
}
