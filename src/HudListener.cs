/*
 * Runs the in-fight HUD and the screens around it: pause, no-energy, results and the bottom button
 * bar. Button callbacks call game singletons such as Game, GlobalVars, DialogController and
 * PersistentSceneMgr. They clear fight state through ResetGameForRestart, then either restart in
 * place or reload through LoadStage. ResetVars reopens the HUD and starts OnActivateHud, which
 * waits for tutorials and the intro camera, sends OnStartGame and only then lets Update show the
 * pause button. A restart guard flag, a static level-up boost flag and a ring buffer of tap
 * intervals are the state kept between calls.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using SmartLocalization;
using System.Collections.Generic;
using System.Linq;


public class HudListener : MonoBehaviour
{
    /// <summary>
    /// Filled on first read of InviteFriendsScreen from the EnergyBannerListener found in the
    /// scene, then reused.
    /// </summary>
    GameObject inviteFriendsScreen;
    [SerializeField]
    GameObject hud, hudFeedback, pause, noEnergy, resultsScreen;
    [SerializeField]
    GameObject specialButtonsGO, specialButtonsGO_NonClickable;
    public GameObject hudPanelGO;
    [SerializeField]
    GameObject _replayButtonGO;
    [SerializeField]
    GameObject[] tutorialArrows;
    [SerializeField]
    UIGrid _scrollViewGrid;

    [SerializeField]
    UIButton pauseButton;
    /// <summary>
    /// False while OnActivateHud runs and true once the fight has started; UpdatePauseButton reads
    /// it every frame.
    /// </summary>
    bool showPauseButton = false;
    
    [SerializeField]
    Object energyBannerPrefab;
    /// <summary>
    /// Filled in Awake with every UIBottomButton under the grandparent transform, inactive ones
    /// included; ShowBottomButtons turns them on or off by type.
    /// </summary>
    List<UIBottomButton> _bottomButtonsList;

   
    [SerializeField]
    UILabelCharacterName _hudPlayerName;
    [SerializeField]
    UILabelCharacterName _hudEnemyName;
        
    //boolean to control it
    bool bInsideRestartCoroutine = false;

    /// <summary>
    /// Static, so it keeps its value across instances; ShowResults clears it after granting the
    /// one-time extra level progress.
    /// </summary>
    static bool boostLevelUp = true;


    public GameObject Hud
    {
        get { return hud; }
    }

    public void OnCharacterChanged()
    {
        _hudPlayerName.OnChanged();
        _hudEnemyName.OnChanged();
    }


    #region screens
    public GameObject InviteFriendsScreen
    {
        get
        {
            if (!inviteFriendsScreen)
            {
                EnergyBannerListener energyBannerListener = GameObject.FindObjectOfType(typeof(EnergyBannerListener)) as EnergyBannerListener;
                inviteFriendsScreen = energyBannerListener.GetFreeEnergyScreen;
            }

            return inviteFriendsScreen;
        }
    }

    public GameObject ResultsScreen
    {
        get { return resultsScreen; }
    }
    #endregion

    static HudListener _instance;
    public static HudListener Instance
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed instance as null, so the
            // lookup runs again after a scene reload.
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType(typeof(HudListener)) as HudListener;
            }

            return _instance;
        }
    }

    void OnEnable()
    {
        bool bShow = false;
        // Both the clickable and the non-clickable special button sets appear only from RoundId
        // Const.MinRoundToShowSpecialButtons on; without GlobalVars both stay hidden.
        if (GlobalVars.Instance && GlobalVars.Instance.RoundId >= Const.MinRoundToShowSpecialButtons)
        {
            bShow = true;
        }

        specialButtonsGO.SetActive(bShow);
        specialButtonsGO_NonClickable.SetActive(bShow);
    }

    public void ResetConsumables()
    {
        if (!GlobalVars.Instance)
        {
            return;
        }

        // Clears the equipped flag for every special type on every champion by casting loop
        // indices to the enums. For example, 3 champions and 4 special types give 12 calls with
        // false.
        for (int iChampion = 0; iChampion < GlobalVars.NumChampions; iChampion++)
        {
            for (int iSpecial = 0; iSpecial < GlobalVars.NumSpecialTypes; iSpecial++)
            {
                GlobalVars.Instance.SetEquippedSpecials((Const.Champion)iChampion, (Const.SpecialType)iSpecial, false);
            }
        }
    }
	
	
	/// <summary>
	/// Hides every kind of on-screen input prompt (chargers, swipers, radar, dot patterns) so none
	/// carries over into a restart or a new stage.
	/// </summary>
	void HideGestures()
	{
		ChargerMgr.Instance.HideAllChargers();
		SwiperMgr.Instance.HideAllSwipers();
		UIRadarMgr.Instance.ShowRadar(false);
        DotConnectMgr.Instance.HideAllPatterns();
	}

    /// <summary>
    /// Runs after results. It re-allows buy popups, hides prompts, clears specials and restores
    /// normal time. It then tries the dialog branches in order, and the first that matches hides
    /// the game and shows its dialog instead of loading. Only when no branch matches is the stage
    /// loaded.
    /// </summary>
    public void OnNext()
    {
        //allow to show popups again
        Const.CanShowBuyPopups = true;

        HideGestures();
        ResetConsumables();
        FlurryAnalytics.Instance().LogEvent("HUD-OnNext");
        Time.timeScale = 1f;
         
        // The losing-streak check comes first. For example, at RoundId 5 with ConsecutiveLoses 2
        // the counter is reset and a skin or upgrade dialog is shown, even if round-based dialogs
        // are still unseen. The skin dialog is chosen when all upgrades of the player's champion
        // are already equipped.
        if (GlobalVars.Instance && GlobalVars.Instance.RoundId > 3 && Const.ConsecutiveLoses >= 2)
        {
            Const.ConsecutiveLoses = 0;

            GlobalVars.Instance.HideGame();

            if (GlobalVars.Instance.AllUpgradesEquipped(Game.Instance.Player.champion))
            {
                DialogController.Instance.ShowDialog(Const.DialogType.D12_TryAMorePowerfulSkin, Const.DialogStyle.AutoDetect);
            }
            else
            {
                DialogController.Instance.ShowDialog(Const.DialogType.D11_GetUpgradesOrBeatenAgain, Const.DialogStyle.AutoDetect);
            }
        }
        else if (GlobalVars.Instance && GlobalVars.Instance.RoundId == 0 && !DialogController.Instance.HasShownDialog(Const.DialogType.D00_ProveYouCanFight))
        {
            // Rounds 0 to 4 each have one dialog that is shown once, tracked by HasShownDialog;
            // round 2 also queues the battery-consumption text box.
            GlobalVars.Instance.HideGame();
            DialogController.Instance.ShowDialog(Const.DialogType.D00_ProveYouCanFight, Const.DialogStyle.AutoDetect);
        }
        else if (GlobalVars.Instance && GlobalVars.Instance.RoundId == 1 && !DialogController.Instance.HasShownDialog(Const.DialogType.D00_ProveYouCanFight_1))
        {
            GlobalVars.Instance.HideGame();
            DialogController.Instance.ShowDialog(Const.DialogType.D00_ProveYouCanFight_1, Const.DialogStyle.AutoDetect);
        }
        else if (GlobalVars.Instance && GlobalVars.Instance.RoundId == 2 && !DialogController.Instance.HasShownDialog(Const.DialogType.D00_ProveYouCanFight_2))
        {
            GlobalVars.Instance.HideGame();
            DialogController.Instance.ShowDialog(Const.DialogType.D00_ProveYouCanFight_2, Const.DialogStyle.AutoDetect);
            //Show tutorial for battery consumption
            TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.FightsConsumeBattery);
        }

        else if (GlobalVars.Instance && GlobalVars.Instance.RoundId == 3 && !DialogController.Instance.HasShownDialog(Const.DialogType.D01_BuyAToy))
        {
            GlobalVars.Instance.HideGame();
            DialogController.Instance.ShowDialog(Const.DialogType.D01_BuyAToy, Const.DialogStyle.AutoDetect);
        }
        else if (GlobalVars.Instance && GlobalVars.Instance.RoundId == 4 && !DialogController.Instance.HasShownDialog(Const.DialogType.D03_YouNeedUpgrades))
        {
            GlobalVars.Instance.HideGame();
            DialogController.Instance.ShowDialog(Const.DialogType.D03_YouNeedUpgrades, Const.DialogStyle.AutoDetect);
        }
        else if (GlobalVars.Instance && Game.Instance.IsWinner && GlobalVars.Instance.RoundId >= 4 && !DialogController.Instance.HasShownDialog(Const.DialogType.D03_SeeUpgradesIncreaseStats))
        {
            // From here on the branches test >= on the round, so a dialog not shown at its round
            // can still appear later. Only one appears per call. For example, a winner at round 6
            // who has not seen D03_SeeUpgradesIncreaseStats gets it now and the capsule dialog on
            // a later call.
            GlobalVars.Instance.HideGame();
            DialogController.Instance.ShowDialog(Const.DialogType.D03_SeeUpgradesIncreaseStats, Const.DialogStyle.AutoDetect);
        }
        else if (GlobalVars.Instance && GlobalVars.Instance.RoundId >= 6 && !DialogController.Instance.HasShownDialog(Const.DialogType.DXX_CapsuleMachine))
        {
            GlobalVars.Instance.HideGame();
            DialogController.Instance.ShowDialog(Const.DialogType.DXX_CapsuleMachine, Const.DialogStyle.AutoDetect);
        }
        else if (GlobalVars.Instance && GlobalVars.Instance.RoundId >= 7 && !DialogController.Instance.HasShownDialog(Const.DialogType.D06_TryANewSKin))
        {
            GlobalVars.Instance.HideGame();
            DialogController.Instance.ShowDialog(Const.DialogType.D06_TryANewSKin, Const.DialogStyle.AutoDetect);
        }
        else if (GlobalVars.Instance && GlobalVars.Instance.RoundId >= 8 && !Game.Instance.IsWinner && !DialogController.Instance.HasShownDialog(Const.DialogType.D12_TryAMorePowerfulSkin))
        {
            GlobalVars.Instance.HideGame();
            DialogController.Instance.ShowDialog(Const.DialogType.D12_TryAMorePowerfulSkin, Const.DialogStyle.AutoDetect);
        }
        else if (GlobalVars.Instance && !GlobalVars.Instance.GetTBIsPurchased(Const.Champion.Samurai) && Game.Instance.IsWinner && GlobalVars.Instance.RoundId >= 10 && !DialogController.Instance.HasShownDialog(Const.DialogType.DXX_FreeSamurai))
        {
            // The free Samurai is granted only if it is not purchased, the player won, the round
            // is 10 or more and the dialog is unseen. It is unlocked and selected without loading
            // the stage.
            GlobalVars.Instance.HideGame();
            DialogController.Instance.ShowDialog(Const.DialogType.DXX_FreeSamurai, Const.DialogStyle.AutoDetect);
            GlobalVars.Instance.UnlockToy(GlobalVars.Instance.GetTBDataByChampion(Const.Champion.Samurai));
            GlobalVars.Instance.SetSelectedTBDataByChampion(Const.Champion.Samurai);
        }
        else
        {
            // This default path is taken when no dialog is due.
            LoadStage();

            if (AvatarSwitcherStage.Instance)
            {
                AvatarSwitcherStage.Instance.FitSelectedChampion();
            }

        }

    }


	public void OnLeaderboards()
	{
        GlobalVars.Instance.OnLeaderboardsClick();
	}
	
	public void OnAchievements()
	{		
		GlobalVars.Instance.OnAchievementsClick();
	}
	
	public void OnHelp()
	{
        print("OnHelp!");

        // Logs the current and reached round; this needs GlobalVars, since there is no -1 fallback
        // here.
        string str = "HUD-OnHelp";
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
        dict.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());

        FlurryAnalytics.Instance().LogEvent(str, dict, false);
    }
	
	public void OnChallenge()
	{
		print("OnChallenge!");
        FlurryAnalytics.Instance().LogEvent("HUD-OnChallenge");
	}
	
	
	public void OnShare()
	{
        GlobalVars.Instance.OnFacebookShareLastScore();

	}
	
	public void OnFeedback()
	{
		GlobalVars.Instance.OnOpenMailComposerFeedback();
        FlurryAnalytics.Instance().LogEvent("HUD-OnFeedback");

    }
	
	public void OnRestart()
	{
        // With no energy left, the pause panel is swapped for the no-energy panel and the event is
        // logged; no restart happens and no energy is spent.
        if (GlobalVars.Instance && GlobalVars.Instance.EnergyBarsCount <= 0)
        {
            pause.SetActive(false);
            noEnergy.SetActive(true);

            string str = "HUD-NoEnergy";
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
            dict.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
            FlurryAnalytics.Instance().LogEvent(str, dict, false);
            return;
        }
        
        // A restart already in progress makes further calls return without effect.
        if (bInsideRestartCoroutine)
        {
            return;
        }


        AdMgr.OnRestart();
        
        StartCoroutine(OnRestartRoutine());

    }

    /// <summary>
    /// Clears fight leftovers in this order: popups, slow motion, prompts, timing widgets, effects,
    /// floating texts and drops. It then resets both fighters' animations, refills the player's
    /// life bar to Const.FightersLife and calls Game.ResetVars last. It is shared by restart,
    /// no-energy OK and quit.
    /// </summary>
    void ResetGameForRestart()
    {
        if (UITutorialPopupMgr.Instance)
        {
            UITutorialPopupMgr.Instance.HideAll();
        }
        SlowMotionMgr.Instance.CancelSlowMotion();
        HideGestures();
        TimingMechanicMgr.Instance.HideAll();

        AttachFx.DestroyAllFx();
        FloatingTextMgr.Instance.ForceDestroyAll();
        DropSpawner.Instance.DestroyAllDrops();


        Game.Instance.Player.ResetAnimations();
        Game.Instance.Enemy.ResetAnimations();

        if (GlobalVars.Instance)
        {
            GlobalVars.Instance.SetLifeBar(Game.Instance.Player.champion, Const.FightersLife);
        }

        Game.Instance.ResetVars();
    }

    IEnumerator OnRestartRoutine()
    {
        //double check, just in case
        if (GlobalVars.Instance && GlobalVars.Instance.EnergyBarsCount <= 0)
        {
            Debug.LogError("this should not happen!!!!, abort");
            yield break;
        }

        // The guard flag is set before any reset work and cleared at the end of this body.
        bInsideRestartCoroutine = true;

        ResetGameForRestart();        

        //subtract energy on restart
        if (GlobalVars.Instance && GlobalVars.Instance.RoundId >= Const.MinRoundToConsumeEnergy)
        {
            // One energy bar is charged per restart, and only from round
            // Const.MinRoundToConsumeEnergy on.
            GlobalVars.Instance.RemoveBars(1);
        }

        if (EnergyBannerListener.Instance)
        {
            // Hides the energy banner's parent object; ShowResults reactivates it.
            EnergyBannerListener.Instance.transform.parent.gameObject.SetActive(false);
        }

        pause.SetActive(false);

        string eventStr = "HUD-OnRestart";
        // "-1" is logged for both round values when GlobalVars is absent.
        string roundId = GlobalVars.Instance ? GlobalVars.Instance.RoundId.ToString() : "-1";
        string reachedRoundId = GlobalVars.Instance ? GlobalVars.Instance.ReachedRoundId.ToString() : "-1";
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("RoundId", roundId);
        param.Add("ReachedRoundId", reachedRoundId);
        FlurryAnalytics.Instance().LogEvent(eventStr, param, false);

        bInsideRestartCoroutine = false;
    }
	
	public void OnTogglePause()
	{
        // When Game refuses to pause, the tap is ignored; otherwise the pause panel follows
        // Game.paused after the toggle.
        if (!Game.Instance.CanPause())
        {
            return;
        }

        Game.Instance.TogglePause();
		pause.SetActive(Game.Instance.paused);
        FlurryAnalytics.Instance().LogEvent("HUD-Pause");
    }
	
	public void OnSwitchCharacter(GameObject caller)
	{
		// The caller must carry a UICharacterSwitcherBtn, whose champion becomes the player's
		// character.
		UICharacterSwitcherBtn characterSwitcherBtn = caller.GetComponent<UICharacterSwitcherBtn>();
		Game.Instance.SwitchCharacter(characterSwitcherBtn.champion, Const.CharacterType.Player);
        string str = "HUD-OnSwitchCharacter";
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("champion", characterSwitcherBtn.champion.ToString());
        dict.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
        FlurryAnalytics.Instance().LogEvent(str, dict, false);
    }
	
	public void OnNoEnergyCANCEL()
	{
		noEnergy.SetActive(false);
        // Closing the no-energy panel brings back the pause panel only while the game is not over.
        if (!Game.Instance.IsGameOver)
        {
            pause.SetActive(true);
        }

        string str = "HUD-OnNoEnergyCANCEL";
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
        dict.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
        FlurryAnalytics.Instance().LogEvent(str, dict, false);
        
    }

    public void OnNoEnergyOK()
    {
        // Unlike OnRestart, this resets and reloads the stage through LoadStage, with no
        // RemoveBars call here.
        ResetGameForRestart();

        string str = "HUD-OnNoEnergyOK";
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
        dict.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
        FlurryAnalytics.Instance().LogEvent(str, dict, false);

        LoadStage();
    }

    
    public void OnQuitGame()
    {
        ResetGameForRestart();

       
        string str = "HUD-OnQuitGame";
        string roundId = GlobalVars.Instance ? GlobalVars.Instance.RoundId.ToString() : "-1";
        string reachedRoundId = GlobalVars.Instance ? GlobalVars.Instance.ReachedRoundId.ToString() : "-1";
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("RoundId", roundId);
        dict.Add("ReachedRoundId", reachedRoundId);
        FlurryAnalytics.Instance().LogEvent(str, dict, false);

        // ResetGameForRestart has already done these two steps; they are repeated just before
        // LoadStage.
        SlowMotionMgr.Instance.CancelSlowMotion();
		HideGestures();
        LoadStage();
	}
    
	public void OnRightButton(GameObject caller)
	{
		TimingMechanicAction action = TimingMechanicMgr.Instance.CurrentTimingMechanic;
		// Taps are dropped while the current timing mechanic says to ignore them; otherwise it
		// slides out before the pie state is read.
		if(action.IgnoreTap()) return;

		TimingMechanicMgr.Instance.CurrentTimingMechanic.SlideOut();

        Const.PieTimingState pieTimingState = caller.GetComponent<PieButtonStage>().TimingState;

		Const.TimingState timingState;
        // Maps the pie state as Good to Good, Perfect to Perfect and Miss to Late. Any other value
        // logs an error and also counts as Late.
        switch (pieTimingState)
        {
            case Const.PieTimingState.Good: timingState = Const.TimingState.Good; break;
            case Const.PieTimingState.Perfect: timingState = Const.TimingState.Perfect; break;
            case Const.PieTimingState.Miss: timingState = Const.TimingState.Late; break;
            default:
                timingState = Const.TimingState.Late;
                Debug.LogError("unkown stage");
                break;
        }		

        ButtonFeedbackMgr.Instance.ShowFeedback(timingState);
        Game.Instance.PlayAction(timingState);


        // The slow-motion interpolation call is skipped while the game is paused.
        if (!Game.Instance.paused)
        {
            SlowMotionMgr.Instance.InterpolateSlowMotion(false);
        }

        string str = "OnAttack";
        string roundId = GlobalVars.Instance ? GlobalVars.Instance.RoundId.ToString() : "-1";
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("Stage", pieTimingState.ToString());
        dict.Add("RoundId", roundId);
        FlurryAnalytics.Instance().LogEvent(str, dict, false);
    }
	

    public void ShowTutorialPopup(Const.TutorialPopupType popupType)
    {
        UITutorialPopupMgr.Instance.Show(popupType);
    }
	

    void Awake()
    {
        //HudButtons
        Transform hudButtonsController;
        // Bottom buttons sit under the HUD's grandparent; passing true to GetComponentsInChildren
        // also finds inactive buttons, which matter because most start hidden.
        hudButtonsController = transform.parent.parent;
        _bottomButtonsList = hudButtonsController.GetComponentsInChildren<UIBottomButton>(true).ToList();

        if (_bottomButtonsList.Count == 0)
        {
            Debug.LogError("could not find bottom buttons!");
        }

        HideAllTutorialArrows();
    }

    //show specific bottom buttons and hide the rest
    void ShowBottomButtons(Const.BottomButtonType btnType)
    {
        // Every bottom button is deactivated first, so only the buttons of btnType end up active.
        List<UIBottomButton> btnsInGroup = _bottomButtonsList.FindAll(i => i.type == btnType);
        foreach (UIBottomButton btn in _bottomButtonsList)
        {
            btn.gameObject.SetActive(false);
        }

        foreach (UIBottomButton btn in btnsInGroup)
        {
            btn.gameObject.SetActive(true);
        }

        // The replay button shows only after a loss whose last round difficulty was not SureLose.
        // Without GlobalVars the expression becomes true, so the button always shows.
        bool bNotWinnerButCanSkip = (Game.Instance.LastRoundDifficulty == Const.Difficulty.SureLose);
        ObscuredBool bShowReplayBtn = !(GlobalVars.Instance && (Game.Instance.IsWinner || bNotWinnerButCanSkip));
        _replayButtonGO.SetActive(bShowReplayBtn);

        //Because replay is deactivated when was not used, and so not calculated when reposition!!.
        _scrollViewGrid.Reposition();
    }


    void HideAllTutorialArrows()
    {
        for (int i = 0; i < tutorialArrows.Length; i++)
        {
            tutorialArrows[i].SetActive(false);
        }
    }

    /// <summary>
    /// Restores panel visibility for a new fight: HUD and feedback on; pause, no-energy and results
    /// off. Each is touched only if assigned, and then the intro sequence starts.
    /// </summary>
    public void ResetVars()
    {
        if (hud)
        {
            hud.SetActive(true);
        }
        if (hudFeedback)
        {
            hudFeedback.SetActive(true);
        }
        

        if (pause)
        {
            pause.SetActive(false);
        }

        if (noEnergy)
        {
            noEnergy.SetActive(false);
        }

        if (resultsScreen)
        {
            resultsScreen.SetActive(false);
        }

        StartCoroutine(OnActivateHud());
    }
	

    void ShowPauseButton(bool bShow)
    {
        // Disabling the button component and its child sprite hides it and blocks taps while its
        // GameObject stays active.
        pauseButton.enabled = bShow;
        UISprite uiSprite = pauseButton.GetComponentInChildren<UISprite>();
        if (uiSprite)
        {
            uiSprite.enabled = bShow;
        }
    }

    void Update()
    {
        UpdatePauseButton();
    }
    
    void UpdatePauseButton()
    {
        // The button shows only after the intro has finished and while time runs; a time scale of
        // 0 hides it.
        if (!showPauseButton || Time.timeScale == 0)
        {
            ShowPauseButton(false);
        }

        else
        {
            ShowPauseButton(true);
        }
    }
    
    IEnumerator OnActivateHud()
    {
        showPauseButton = false;
        
        // Pins the camera at its intro start, then waits frame by frame until no tutorial box is
        // showing.
        CameraTromboneFx.Instance.FixCameraAtIntroFirstFrame();
        while (TutorialBoxMgr.Instance.IsShowingTutorial())
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();
        // Setting IntroTrombone starts the camera intro; the loop below waits for the camera to
        // switch itself to FollowPlayers.
        AutoFrameCamera.Instance.cameraState = CameraState.IntroTrombone;

        //WAIT UNTIL CAMERA HAS FINISHED
        while (AutoFrameCamera.Instance.cameraState != CameraState.FollowPlayers)
        {
            yield return new WaitForEndOfFrame();
        }

        GameFeedbackMgr.Instance.ShowFeedback(Const.GameState.GetReady);

        Game.Instance.Player.Taunt();
        Game.Instance.Enemy.Taunt();

        //3 seconds for getting ready
        yield return new WaitForSeconds(3.0f);
        // After the 3 seconds of scaled time, SendMessage calls OnStartGame on the Game object's
        // components, and only then does the pause button become available.
        Game.Instance.SendMessage("OnStartGame");

        showPauseButton = true;
    }

	
    public void HideHud()
    {
        if (hud)
        {
            hud.SetActive(false);
        }
    }

    public void ShowResults()
    {
        FloatingTextMgr.Instance.ForceDestroyAll();
        hudFeedback.SetActive(false);

        if (GlobalVars.Instance)
        {
            // Cycles to the next attack pattern. For example, with Const.NumAttackPatterns 3,
            // pattern 2 wraps to 0.
            GlobalVars.Instance.AttackPattern = (GlobalVars.Instance.AttackPattern + 1) % Const.NumAttackPatterns;
        }
		resultsScreen.SetActive(true);

        // Reuses the existing energy banner by reactivating its parent, or creates one from the
        // prefab when none exists.
        if (EnergyBannerListener.Instance)
        {
            EnergyBannerListener.Instance.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            Instantiate(energyBannerPrefab);
        }



        if ((Game.Instance.IsWinner) && GlobalVars.Instance)
        {
            // Only on a win. The first win with ReachedRoundId at most 1 and Level 1 adds 1 once,
            // gated by the static flag. Later wins add the new-round or old-round amount,
            // depending on FinishedANewRound.
            if (GlobalVars.Instance.ReachedRoundId <= 1 && boostLevelUp && GlobalVars.Instance.Level == 1)
            {
                boostLevelUp = false;
                GlobalVars.Instance.LevelProgress++;
            }
            else if (Game.Instance.FinishedANewRound)
            {
                GlobalVars.Instance.LevelProgress += Const.WinLevelProgress_NewRounds;
            }
            else
            {
                GlobalVars.Instance.LevelProgress += Const.WinLevelProgress_OldRounds;
            }
        }

        ShowBottomButtons(Const.BottomButtonType.Results);
    }


    void LoadStage()
    {
        // Clears specials, restores normal time and destroys effects before PersistentSceneMgr
        // loads the stage, then fits the selected champion.
        ResetConsumables();

        Time.timeScale = 1f;
        AttachFx.DestroyAllFx();


        PersistentSceneMgr.Instance.LoadStage();

        if (AvatarSwitcherStage.Instance)
        {
            AvatarSwitcherStage.Instance.FitSelectedChampion();
        }
        
    }

    public void ResetTapTimes()
    {
        // Zeroes the stored intervals and the last tap time, so every slot must fill again before
        // the popup can return. The ring index keeps its position.
        lastTapTime = 0f;
        for (int i = 0; i < Const.MultiTapCountForPopup; i++)
        {
            tapTimes[i] = 0f;
        }
    }

    public void CheckOverTapping()
    {
        // Counts only taps during a running fight with no tutorial box or charger showing.
        if (!GlobalVars.Instance.OnGame()) return;
        
        if (!Game.Instance || Game.Instance.IsGameOver) return;
        
        if (TutorialBoxMgr.Instance.IsShowingTutorial()) return;

        if (ChargerMgr.Instance.IsShowing()) return;

        // Stores the time since the previous tap in the ring slot and advances the index, wrapping
        // at Const.MultiTapCountForPopup. After a reset, the first interval equals the full
        // Time.time.
        tapTimes[currentTapTime] = Time.time - lastTapTime;
        currentTapTime = (currentTapTime + 1) % Const.MultiTapCountForPopup;

        // avg ends up holding the sum of the positive intervals, not their mean.
        float avg = 0;
        int count = 0;
        for (int i = 0; i < Const.MultiTapCountForPopup; i++)
        {
            if (tapTimes[i] > 0)
            {
                count++;
                avg += tapTimes[i];
            }
        }

        // The popup appears only in rounds below Const.MultiTapCountForPopup, once every slot
        // holds an interval and their sum is under 2 seconds. For example, with 5 slots, five taps
        // 0.3 s apart sum to 1.5 and trigger it. The buffer is then cleared.
        if (GlobalVars.Instance.RoundId < Const.MultiTapCountForPopup && count >= Const.MultiTapCountForPopup && avg < 2)
        {
            ResetTapTimes();
            ShowTutorialPopup(Const.TutorialPopupType.OverTapping);
        } 

        lastTapTime = Time.time;
    }

	float lastTapTime = 0f;

	int currentTapTime = 0;
	float[] tapTimes = new float[Const.MultiTapCountForPopup];
}
