/*
 * Builds a complete fight scene in code (ladder, global state, menu stage, arena fighters,
 * switcher slots, drops, camera, tutorial boxes, mini-game managers and HUD), then drives it with
 * frame steps, simulated input and HUD callbacks to check what happens around the blows. Fight
 * assembles everything for one test and leaves its pieces in fields that the tests read and poke.
 * StartRound must follow Fight before any fighting, and Facebook adds the menu's sign-in pieces
 * only when a test needs them. Prefab copies come from children of an inactive holder, so their
 * components stay asleep until copied.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The end of a fight and what happens in it besides the blows: drops, switching champions, pause,
/// restart, quit, game over and results.
/// </summary>
public class FightEndTests : GameTest
{
	/// <summary>
	/// Set by Fight from the GlobalVars it adds; tests read round, energy, currency, stars and
	/// level through it, so it is only valid after Fight has run.
	/// </summary>
	GlobalVars gv;
	Game game;
	HudListener hud;
	/// <summary>
	/// Roots and panels Fight creates, kept so tests can assert which of them the game has switched
	/// on or off.
	/// </summary>
	GameObject gameRoot, pause, noEnergy, results, stage, switcherGO;
	/// <summary>
	/// Cleared at the start of each Fight and filled by MakeFighter, one entry per champion; a
	/// champion passed twice would keep only its last fighter.
	/// </summary>
	readonly Dictionary<Const.Champion, Fighter> fighters = new Dictionary<Const.Champion, Fighter>();

	/// <summary>Prefabs lie under a hidden holder: awake only as copies.</summary>
	GameObject prefabs;

	/// <summary>
	/// Creates the shared holder on first use and deactivates it on every call, so a child added
	/// under it stays inactive whatever state the holder was left in.
	/// </summary>
	GameObject Prefab(string name)
	{
		if (prefabs == null)
			prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		return Child(prefabs, name);
	}

	/// <summary>
	/// Adds everything a Fighter uses (animator, bounds, damage-text prefab, text bone and reskins)
	/// before activating the object, so its startup sees them. The idle state comes from a
	/// FighterHashIDs that the code expects on the object once it is active. The fighter is then
	/// registered in the dictionary by champion.
	/// </summary>
	Fighter MakeFighter(GameObject parent, string tag, Const.Champion champion)
	{
		GameObject go = Child(parent, champion.ToString(), false);
		go.tag = tag;
		go.AddComponent<Animator>();
		go.AddComponent<AvatarBounds>();
		Fighter f = go.AddComponent<Fighter>();
		f.champion = champion;
		GameObject damageText = Prefab("DamageText");
		damageText.AddComponent<UILabel>();
		damageText.AddComponent<TimedDestroy>();
		damageText.AddComponent<DamageText>();
		Set(f, "damageTextPrefab", damageText);
		Set(f, "damageTextBone", go.transform);
		MaterialChanger mc = go.AddComponent<MaterialChanger>();
		// Five reskin materials named champion_index (for example Viking_3), giving reskin ids 0
		// to 4 for MaterialChanger to choose from.
		mc.reskins = new ReskinInfo[5];
		for (int i = 0; i < 5; i++)
			mc.reskins[i].material = new Material(Shader.Find("Diffuse")) { name = champion + "_" + i };
		go.SetActive(true);
		go.GetComponent<Animator>().Play(go.GetComponent<FighterHashIDs>().idleState);
		fighters[champion] = f;
		return f;
	}

	/// <summary>A fight scene of the given round, the player's champion against the ladder's enemies.</summary>
	void Fight(int round, Const.OpponentType opponents, int numOpponents, Const.Champion[] playerChampions, params Const.Champion[] enemyChampions)
	{
		// The ladder stays inactive until all ten entries are filled, so its startup sees the full
		// lists. Every round gets the same opponent type and count, so any round a test picks uses
		// the lineup passed in.
		GameObject ladderGO = new GameObject("Ladder");
		ladderGO.SetActive(false);
		OpponentLadder ladder = ladderGO.AddComponent<OpponentLadder>();
		ladder.opponentsList = new Const.OpponentType[10];
		ladder.numOpponentsList = new int[10];
		for (int i = 0; i < 10; i++)
		{
			ladder.opponentsList[i] = opponents;
			ladder.numOpponentsList[i] = numOpponents;
		}
		ladderGO.SetActive(true);
		// Each champion in the enum gets its own ToyBoxData child, so GetTBDataByChampion below
		// and the switcher find whichever champions a test names.
		gv = Add<GlobalVars>(g =>
		{
			foreach (Const.Champion c in System.Enum.GetValues(typeof(Const.Champion)))
			{
				ToyBoxData tb = Child(g.gameObject, c.ToString()).AddComponent<ToyBoxData>();
				tb.champion = c;
				tb.comboAttackDamageDivisor = new int[] { 1000, 1000, 1000, 1000 };
				g.TBDataList.Add(tb);
			}
		});
		// Two frame steps let the new objects run their startup before the round, unlocks and
		// selection are set.
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		gv.RoundId = round;
		foreach (Const.Champion c in playerChampions)
			gv.UnlockToy(gv.GetTBDataByChampion(c));
		// Only the first player champion is selected; the rest are merely unlocked, which gives
		// the switcher its second slot.
		gv.SetSelectedTBDataByChampion(playerChampions[0]);
		Add<NotificationMgr>();
		Add<SlowMotionMgr>();
		Add<FloatingTextMgr>(m =>
		{
			m.floatingTextInfos = new List<FloatingTextInfo>();
			foreach (Const.HudFloatingTextType t in System.Enum.GetValues(typeof(Const.HudFloatingTextType)))
				m.floatingTextInfos.Add(new FloatingTextInfo { floatingTextType = t, floatingTextPrefab = Prefab("FloatingText") });
		});
		LevelMgr levels = Add<LevelMgr>();
		// Random start positions come from a container holding a single StartPos.
		Level level = Add<Level>(l => { l.useRandomStartPos = true; l.startPosContainerGO = new GameObject("StartPos"); l.startPosContainerGO.AddComponent<StartPos>(); }, levels.gameObject);
		level.gameObject.SetActive(false);
		GameObject menu = new GameObject("Menu");
		// The quit test expects this stage to become active once the game root is switched off.
		stage = Child(menu, "Stage", false);
		Add<MainMenuListener>(m => Set(m, "_stageGO", stage), menu);
		Add<PersistentSceneMgr>(null, menu);

		gameRoot = new GameObject("GameScene");
		GameObject gameParent = Child(gameRoot, "Game");
		GameObject arena = Child(gameParent, "Arena");
		fighters.Clear();
		foreach (Const.Champion c in playerChampions)
			MakeFighter(arena, "Player", c);
		// The first player and first enemy become the active pair; any later champions stay in the
		// arena as candidates.
		Fighter player = fighters[playerChampions[0]];
		foreach (Const.Champion c in enemyChampions)
			MakeFighter(arena, "Enemy", c);
		Fighter enemy = fighters[enemyChampions[0]];
		// Places the enemy 100 units along x from the player.
		enemy.transform.localPosition = new Vector3(100, 0, 0);
		switcherGO = Child(gameParent, "Switcher");
		GameObject slots = Child(switcherGO, "Slots");
		// Two slots with switcherId 0 and 1; the switch test looks up id 1 and expects it to hold
		// the second player champion.
		for (int i = 0; i < 2; i++)
		{
			GameObject slot = Child(slots, "Slot" + i);
			slot.AddComponent<UIButton>();
			UICharacterSwitcherBtn btn = slot.AddComponent<UICharacterSwitcherBtn>();
			btn.switcherId = i;
			Set(btn, "cardTexture", slot.AddComponent<UITexture>());
			Set(btn, "lifeBar", slot.AddComponent<UIProgressBar>());
			Set(btn, "bg", Child(slot, "Bg").AddComponent<UISprite>());
			Set(btn, "bgBottom", Child(slot, "BgBottom").AddComponent<UISprite>());
		}
		UICharacterSwitcher switcher = switcherGO.AddComponent<UICharacterSwitcher>();
		// Random starts are turned off, so the explicit player and enemy handed in here are the
		// ones used.
		Add<AvatarSwitcherGame>(s => { s.activePlayer = player; s.activeEnemy = enemy; s.startWithRandomPlayer = s.startWithRandomEnemy = false; Set(s, "switcher", switcher); }, gameParent);
		// Only the active pair stays awake; the others are switched off until switched in.
		foreach (Fighter f in fighters.Values)
			f.gameObject.SetActive(f == player || f == enemy);
		game = Add<Game>(null, gameParent);

		Add<KeepDistance>(null, gameParent);
		// The cast makes array index equal DropType value (0, 1, 2), one prefab per type.
		Add<DropSpawner>(d =>
		{
			Object[] drops = new Object[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject dropGO = Prefab("Drop" + i);
				dropGO.tag = "Drop";
				dropGO.AddComponent<AudioSource>();
				dropGO.AddComponent<Rigidbody>();
				dropGO.AddComponent<BoxCollider>();
				Drop drop = dropGO.AddComponent<Drop>();
				drop.dropType = (Const.DropType)i;
				// A minimal generated clip: 100 samples, one channel, 100 Hz.
				Set(drop, "spawnSfx", new[] { AudioClip.Create("drop", 100, 1, 100, false) });
				Set(drop, "destroyPrefab", Prefab("PickupFx"));
				GameObject text = Prefab("PickupText");
				text.AddComponent<UILabel>();
				text.AddComponent<UILabelSlideUp>();
				Set(drop, "pickupTextPrefab", text);
				drops[i] = dropGO;
			}
			Set(d, "dropPrefab", drops);
		}, gameParent);
		// Tagged MainCamera so Camera.main finds it; the coin test uses it to turn the drop's
		// world position into a screen tap.
		GameObject cam = Child(gameParent, "Camera", false);
		cam.tag = "MainCamera";
		cam.AddComponent<AutoFrameCamera>();
		cam.AddComponent<CameraTromboneFx>();
		cam.SetActive(true);
		List<TutorialBox> boxes = new List<TutorialBox>();
		// Makes one box for each tutorial type below None and marks each type as shown in gv.
		for (Const.TutorialType t = 0; t < Const.TutorialType.None; t++)
		{
			boxes.Add(Child(gameParent, t.ToString(), false).AddComponent<TutorialBox>());
			Set(boxes[boxes.Count - 1], "_type", t);
			gv.SetShownTutorialBox(t);
		}
		Add<TutorialBoxMgr>(m => Set(m, "tutorials", boxes), gameParent);
		// Built inactive and activated only once its Animator and TimingMechanicAction are in
		// place.
		GameObject timingGO = Child(gameParent, "Pie", false);
		timingGO.AddComponent<Animator>();
		TimingMechanicAction pie = timingGO.AddComponent<TimingMechanicAction>();
		timingGO.SetActive(true);
		Add<TimingMechanicMgr>(m => m.timingMechanics = new[] { pie }, gameParent);
		// Uses the manager's own chargerGO length, filling every slot with a named child.
		Add<ChargerMgr>(m => { for (int i = 0; i < m.chargerGO.Length; i++) m.chargerGO[i] = Child(m.gameObject, "Charger" + i); }, gameParent);
		Add<SwiperMgr>(null, gameParent);
		Add<DotConnectMgr>(m => m.patternsList = new List<DotConnect>(), gameParent);
		UIRadar radar = Child(gameParent, "Radar", false).AddComponent<UIRadar>();
		// One Line object fills all three radar line fields.
		radar.radarVerticalLineGO = radar.radarHorizontalLineGO = radar.radarCrosshairGO = Child(radar.gameObject, "Line");
		Add<UIRadarMgr>(m => m.uiRadar = radar, gameParent);
		Add<UITutorialPopupMgr>(m => { for (int i = 0; i < m.popupGO.Length; i++) m.popupGO[i] = Child(m.gameObject, "Popup" + i); }, gameParent);

		GameObject hudRoot = Child(gameRoot, "HudRoot");
		hudRoot.AddComponent<Camera>();
		GameObject hudPanel = Child(hudRoot, "HudPanel");
		// The Next button is typed as Results.
		Child(hudRoot, "Next").AddComponent<UIBottomButton>().type = Const.BottomButtonType.Results;
		pause = Child(hudPanel, "Pause", false);
		noEnergy = Child(hudPanel, "NoEnergy", false);
		results = Child(hudPanel, "Results", false);
		results.AddComponent<ResultsScreen>();
		// Five plain children are created under names identical to the fields they fill; the
		// pause, no-energy and results panels are the ones kept in this class's fields.
		hud = Add<HudListener>(h =>
		{
			foreach (string field in new[] { "hud", "hudFeedback", "specialButtonsGO", "specialButtonsGO_NonClickable", "_replayButtonGO" })
				Set(h, field, Child(hudPanel, field));
			Set(h, "pause", pause);
			Set(h, "noEnergy", noEnergy);
			Set(h, "resultsScreen", results);
			h.hudPanelGO = hudPanel;
			// An empty array, so the HUD has no tutorial arrows to show.
			Set(h, "tutorialArrows", new GameObject[0]);
			Set(h, "_scrollViewGrid", Child(hudPanel, "Grid").AddComponent<UIGrid>());
			Set(h, "pauseButton", Child(hudPanel, "PauseButton").AddComponent<UIButton>());
			Set(h, "energyBannerPrefab", new GameObject("EnergyBanner"));
			Set(h, "_hudPlayerName", Label(hudPanel, "PlayerName").gameObject.AddComponent<UILabelCharacterName>());
			Set(h, "_hudEnemyName", Label(hudPanel, "EnemyName").gameObject.AddComponent<UILabelCharacterName>());
		}, hudPanel);
		Add<HudSpecialButtonListener>(h => h.specialBtnsContainerGO = h.gameObject, hudPanel);
		// One more step lets the HUD and game objects start before the test acts.
		Engine.Step(0.1f);
	}

	/// <summary>
	/// Adds a new named child, puts a UILabel on it and returns that label.
	/// </summary>
	static UILabel Label(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<UILabel>();
	}

	/// <summary>The menu's Facebook part, as the persistent menu scene holds it, with the results' sign-in nag: title and three stars.</summary>
	static FacebookMenuListener Facebook()
	{
		Add<LocalizationMgr>();
		Add<FacebookRandomUsers>(r => r._facebookNamesNum = 8); // the faces the 10-round ladder holds
		Add<FacebookSaveData>();
		Add<FacebookMgr>();
		// The returned listener's FacebookNotSigned_Post object is where the nag's title and stars
		// are hung below.
		FacebookMenuListener menu = FacebookMenu();
		Label(menu.FacebookNotSigned_Post, "Title").gameObject.AddComponent<FacebookNotSignedUIDynamicTitle>();
		FacebookNotSignedStarsController stars = Child(menu.FacebookNotSigned_Post, "Stars").AddComponent<FacebookNotSignedStarsController>();
		// Three stars in order; the win test expects only Star1 on for a one-star round.
		stars.starsGOs = new[] { Child(stars.gameObject, "Star1"), Child(stars.gameObject, "Star2"), Child(stars.gameObject, "Star3") };
		// A step so the new components start before the menu is used.
		Engine.Step(0.1f);
		return menu;
	}


	/// <summary>
	/// Runs at round 2. One restart should take exactly one energy bar, and with no bars left a
	/// restart should show the no-energy panel and hide the pause panel.
	/// </summary>
	[Fact]
	public void PauseStopsTimeAndResumesItRestartCostsABarFromRound2AndWithoutEnergyShowsThePanel()
	{
		Fight(2, Const.OpponentType.Aldebaran, 1, new[] { Const.Champion.Viking }, Const.Champion.Aldebaran);
		StartRound();
		hud.OnTogglePause();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(pause.activeSelf);
		hud.OnTogglePause();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(pause.activeSelf);

		// Bar count before the restart, to check that exactly one is taken.
		int bars = gv.EnergyBarsCount;
		hud.OnRestart();
		Assert.Equal(bars - 1, gv.EnergyBarsCount);
		// The test expects pausing to be blocked right after a restart.
		Assert.False(game.CanPause());

		// Empties the energy and switches pause on by hand, so the failed restart must be the
		// thing that hides it.
		gv.RemoveBars(gv.EnergyBarsCount);
		pause.SetActive(true);
		hud.OnRestart();
		Assert.True(noEnergy.activeSelf);
		Assert.False(pause.activeSelf);
	}

	/// <summary>
	/// Quitting from pause should switch off the game root, show the stage, put timeScale back to 1
	/// and leave the game state.
	/// </summary>
	[Fact]
	public void QuitLeavesTheFightForTheStage()
	{
		Fight(2, Const.OpponentType.Aldebaran, 1, new[] { Const.Champion.Viking }, Const.Champion.Aldebaran);
		StartRound();
		hud.OnTogglePause();
		hud.OnQuitGame();
		Assert.False(gameRoot.activeSelf);
		Assert.True(stage.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(gv.OnGame());
	}

	/// <summary>The round as VSChampionsCallback starts it, then the countdown, with the enemy out of reach of the timing prompts.</summary>
	void StartRound()
	{
		game.ResetVars();
		game.SendMessage("OnStartGame");
		// Set after the start message, so this position replaces any placement made while
		// starting.
		game.Enemy.transform.localPosition = new Vector3(100, 0, 0);
	}

	Drop[] LiveDrops()
	{
		// Spawned drops are expected under the KeepDistance object.
		return KeepDistance.Instance.GetComponentsInChildren<Drop>();
	}

	/// <summary>
	/// A combo hit should spawn exactly one Coinx50 drop, and tapping it should add 50 coins and
	/// remove it.
	/// </summary>
	[Fact]
	public void APlayerHitDropsCoinsOnTheEnemyAndATapPicksThemUp()
	{
		Fight(4, Const.OpponentType.Aldebaran, 1, new[] { Const.Champion.Viking }, Const.Champion.Aldebaran);
		StartRound();
		Fighter player = game.Player;
		player.Attack(Const.AttackType.Combo);
		// Sends the combo hit event up to 40 times, stopping as soon as any drop appears;
		// Assert.Single then requires exactly one.
		for (int i = 0; i < 40 && LiveDrops().Length == 0; i++)
			player.SendMessage("OnComboAttack");
		Drop drop = Assert.Single(LiveDrops());
		Assert.Equal(Const.DropType.Coinx50, drop.dropType);

		int coins = gv.GetCurrency(Const.CurrencyType.Coins);
		// Points the mouse at the drop's screen position and holds Fire1 for one step.
		Engine.SetMousePosition(Camera.main.WorldToScreenPoint(drop.transform.position));
		Engine.SetButton("Fire1", true);
		Engine.Step(0.1f);
		Assert.Equal(coins + 50, gv.GetCurrency(Const.CurrencyType.Coins));
		Assert.Empty(LiveDrops());
	}

	/// <summary>
	/// A round-6 win should advance the round, save one star, show results, credit the score once,
	/// level up and show the nag. Next then leaves the game for the upgrades dialog.
	/// </summary>
	[Fact]
	public void WinningSavesTheStarsAdvancesTheRoundCreditsTheResultsOnceAndLevelsUp()
	{
		Fight(6, Const.OpponentType.Aldebaran, 1, new[] { Const.Champion.Viking }, Const.Champion.Aldebaran);
		// Three result rows. The loop reassigns total on each pass, so it ends as the Total row's
		// price label.
		GameObject rows = Child(results, "Rows");
		UILabel total = null;
		foreach (Const.ResultsStatType type in new[] { Const.ResultsStatType.WinnerOrLooser, Const.ResultsStatType.ComboMove, Const.ResultsStatType.Total })
		{
			UILabelStat row = Child(rows, type.ToString()).AddComponent<UILabelStat>();
			row.statType = type;
			row.rewardCoins = new[] { 10, 100 };
			row.labelPrice = total = Label(row.gameObject, "Price");
		}
		Child(results, "Level", false).AddComponent<UISlider>().gameObject.AddComponent<UISliderLevel>().gameObject.SetActive(true);
		// Set to 0.9 so that one win crosses 1.0; the asserts expect level 2 with 0.1 left.
		gv.LevelProgress = 0.9f;
		// The upgrades dialog that OnNext is expected to show once the game scene is closed.
		GameObject dialogs = new GameObject("Dialogs");
		DialogData upgradesDialog = Child(dialogs, "Dialog", false).AddComponent<DialogData>();
		upgradesDialog.dialogType = Const.DialogType.D03_SeeUpgradesIncreaseStats;
		upgradesDialog.dialogCardData = new DialogCardData[0];
		upgradesDialog.dialogText = new[] { "Dialog.Upgrades" };
		DialogComponent dialogBox = Child(dialogs, "DialogBox").AddComponent<DialogComponent>();
		dialogBox.textures = new UITexture[0];
		dialogBox.labels = new[] { Label(Child(dialogBox.gameObject, "Page"), "Text") };
		Add<DialogController>(d => { d.dialogComponentList = new List<DialogComponent> { dialogBox }; Set(d, "dialogsList", new List<DialogData> { upgradesDialog }); }, dialogs);
		FacebookMenuListener menu = Facebook();
		// Three signed-out result screens before the fight, so the win's results make the fourth.
		for (int i = 0; i < 3; i++) menu.OnEnterResultScreens(false);
		StartRound();
		int coins = gv.GetCurrency(Const.CurrencyType.Coins);

		game.Player.Attack(Const.AttackType.Combo);
		// Up to 200 combo hits, stopping once the game is over, then five seconds for the results
		// to come up.
		for (int i = 0; i < 200 && !game.IsGameOver; i++)
			game.Player.SendMessage("OnComboAttack");
		Engine.Run(5f);

		Assert.True(game.IsWinner);
		Assert.True(results.activeSelf);
		// Winning round 6 moves the round to 7 and stores one star for round 6.
		Assert.Equal(7, (int)gv.RoundId);
		Assert.Equal(1, gv.GetStars(6));
		Assert.True(gv.LastScore > 100);
		Assert.Equal(gv.GetFormattedNumber(gv.LastScore), total.text);
		// Credited once: coins equal the count before the fight plus LastScore, not a multiple.
		Assert.Equal(coins + gv.LastScore, gv.GetCurrency(Const.CurrencyType.Coins));
		Assert.Equal(2, gv.Level);
		Assert.Equal(0.1f, gv.LevelProgress, 3);
		// the fourth signed-out result brings the sign-in nag, for the round just won
		Assert.True(menu.FacebookNotSigned_Post.activeSelf);
		Assert.Equal("Round 1 - You Win", menu.FacebookNotSigned_Post.GetComponentInChildren<UILabel>().text);
		Assert.True(menu.FacebookNotSigned_Post.transform.Find("Stars/Star1").gameObject.activeSelf);
		Assert.False(menu.FacebookNotSigned_Post.transform.Find("Stars/Star2").gameObject.activeSelf);

		hud.OnNext();
		Assert.False(gameRoot.activeSelf);
		Assert.True(DialogController.Instance.ShowingDialog(Const.DialogType.D03_SeeUpgradesIncreaseStats));
	}

	/// <summary>
	/// Signs in to both services before the round. After a win the top leaderboard should hold
	/// LastScore, and the social score list should stay empty.
	/// </summary>
	[Fact]
	public void ASignedInWinnerWhoseFriendsHaveNotAnsweredGetsTheGameServicesScoresAndPostsNoFacebookScore()
	{
		Fight(6, Const.OpponentType.Aldebaran, 1, new[] { Const.Champion.Viking }, Const.Champion.Aldebaran);
		UILabelStat total = Child(Child(results, "Rows"), "Total").AddComponent<UILabelStat>();
		total.statType = Const.ResultsStatType.Total;
		total.labelPrice = Label(total.gameObject, "Price");
		// One leaderboard id per kind; the assert reads the "top" one.
		gv.GPGSTopRewardsLBId = "top"; gv.GPGSMostCumulativeCurrencyLBId = "coins"; gv.GPGSMostConsecutiveWinsLBId = "wins"; gv.GPGSBestWinTimeLBId = "time";
		GoogleGPGS.Instance().Login();
		Facebook().OnFacebookLogin();
		StartRound();
		game.Player.Attack(Const.AttackType.Combo);
		for (int i = 0; i < 200 && !game.IsGameOver; i++)
			game.Player.SendMessage("OnComboAttack");
		Engine.Run(5f);

		Assert.True(game.IsWinner && FacebookMgr.Instance.GetFacebookLoginStatus());
		Assert.Equal(gv.LastScore, GoogleGPGS.Instance().leaderboards["top"]);
		Assert.Empty(FacebookSNS.Instance().scores);
	}

	/// <summary>
	/// With two unlocked champions, tapping slot 1 should switch the player to the second. The
	/// player, the stored champion, the HUD name and the slot background should all follow.
	/// </summary>
	[Fact]
	public void TappingTheSecondSlotSwitchesThePlayerToThatChampion()
	{
		Fight(6, Const.OpponentType.Aldebaran, 1, new[] { Const.Champion.Viking, Const.Champion.Samurai }, Const.Champion.Aldebaran);
		StartRound();
		// An extra step before reading the slots, so the switcher has filled them.
		Engine.Step(0.1f);
		UICharacterSwitcherBtn[] slots = switcherGO.GetComponentsInChildren<UICharacterSwitcherBtn>();
		UICharacterSwitcherBtn samurai = System.Array.Find(slots, b => b.switcherId == 1);
		Assert.Equal(Const.Champion.Samurai, samurai.champion);
		Assert.True(samurai.GetComponent<UIButton>().isEnabled);

		hud.OnSwitchCharacter(samurai.gameObject);
		Engine.Step(0.1f);
		Assert.Equal(Const.Champion.Samurai, game.Player.champion);
		Assert.Equal(Const.Champion.Samurai, gv.GetPlayerChampion());
		Assert.Equal(Const.ChampionNames[(int)Const.Champion.Samurai], hud.transform.parent.Find("PlayerName").GetComponent<UILabel>().text);
		Assert.Equal(Color.white, samurai.transform.Find("Bg").GetComponent<UISprite>().color);
	}

	/// <summary>
	/// Round 7 with three opponents per round. Each should enter at full life with the ladder's
	/// reskin, while the stored life bars stay untouched. A tie when the clock runs out should
	/// count as a win.
	/// </summary>
	[Fact]
	public void EachOpponentOfARoundComesInAtFullLifeWithItsOwnReskinAndATieOnTimeWins()
	{
		Fight(7, Const.OpponentType.TT, 3, new[] { Const.Champion.Bull }, Const.Champion.Samurai, Const.Champion.Aztec, Const.Champion.Spartan, Const.Champion.Viking);
		// Preset stored life bars (30, 45, 60) that must neither lower the incoming enemies' life
		// nor change.
		gv.SetLifeBar(Const.Champion.Spartan, 30);
		gv.SetLifeBar(Const.Champion.Aztec, 45);
		gv.SetLifeBar(Const.Champion.Samurai, 60);
		StartRound();
		OpponentLadder ladder = OpponentLadder.Instance;
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(ladder.GetChampion(i), game.Enemy.champion);
			Assert.Equal(ladder.GetReskinId(i), game.Enemy.GetComponent<MaterialChanger>().CurrentReskinId);
			Assert.Equal((float)Const.FightersLife, game.Enemy.Life);
			// Nine seconds per opponent, after which the next pass expects ladder entry i+1.
			Engine.Run(9f);
		}
		Assert.Equal(new[] { 30f, 45f, 60f }, new[] { gv.GetLifeBar(Const.Champion.Spartan), gv.GetLifeBar(Const.Champion.Aztec), gv.GetLifeBar(Const.Champion.Samurai) });

		// Ten more seconds run the clock out with equal lives. A win should move the round to 8
		// and store stars for round 7.
		Engine.Run(10f);
		Assert.Equal(game.Player.Life, game.Enemy.Life);
		Assert.True(game.IsWinner);
		Assert.Equal(8, (int)gv.RoundId);
		Assert.True(gv.GetStars(7) > 0);
	}

	[Fact]
	public void QuickTapsOnNothingInTheFirstRoundsShowTheOverTappingHint()
	{
		Fight(1, Const.OpponentType.Aldebaran, 1, new[] { Const.Champion.Viking }, Const.Champion.Aldebaran);
		StartRound();
		// MultiTapCountForPopup press and release pairs on empty screen in round 1; the hint
		// should show and stop time.
		for (int i = 0; i < Const.MultiTapCountForPopup; i++)
		{
			Engine.SetButton("Fire1", true);
			Engine.Step(0.1f);
			Engine.SetButton("Fire1", false);
			Engine.Step(0.1f);
		}
		Assert.True(UITutorialPopupMgr.Instance.IsShowing);
		Assert.True(UITutorialPopupMgr.Instance.popupGO[(int)Const.TutorialPopupType.OverTapping].activeSelf);
		Assert.Equal(0f, Time.timeScale);
	}
}
