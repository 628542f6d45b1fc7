/*
 * Builds a leaner fight scene by hand and drives it through frame steps, simulated taps and
 * animation-event messages to check the fight's mechanics. The scene holds one Spartan player
 * against one Aldebaran enemy on a ten-round ladder, with HUD, mini-game managers, a pie timing
 * prompt and the VS intro. Scene wires everything and stops in the VS intro; StartRound sends
 * OnVSEnd and steps until pausing is allowed; Tap then answers the pie. The damage numbers
 * asserted below follow from the divisors Toy sets and the reskin bonus Scene gives the player.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
	GlobalVars vars;
	Game game;
	Fighter player, enemy;
	TimingMechanicAction pie;
	GameObject vsEnd, hudPanel;
	/// <summary>
	/// Keyed by a GameState or TimingState value; each entry is the feedback object made for it in
	/// Scene.
	/// </summary>
	readonly Dictionary<object, GameObject> shown = new Dictionary<object, GameObject>();

	/// <summary>
	/// Parents with worldPositionStays false, so the new object keeps its identity local transform
	/// under the parent.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>
	/// The name defaults to the type's name, so repeated calls give same-named siblings.
	/// </summary>
	static T Child<T>(GameObject parent, string name = null) where T : Component
	{
		return Go(name ?? typeof(T).Name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Divisors: combo 1, perfect 2, special 3; the damage traces in the tests below use these.
	/// </summary>
	static ToyBoxData Toy(Const.Champion champion)
	{
		return Add<ToyBoxData>(t => {
			t.champion = champion;
			t.initialStats = new UpgradeStat[GlobalVars.NumAvatarStatTypes];
			t.comboAttackDamageDivisor = new[] { 1, 1, 1, 1 };
			t.perfectAttackDamageDivisor = new[] { 2, 2 };
			t.specialAttackDamageDivisor = new[] { 3, 3 };
		});
	}

	// prefabs: active objects kept out of the running scene under an inactive holder
	GameObject prefabs;

	/// <summary>
	/// Uses the prefabs holder, so it must run after Scene has created it. The object is built
	/// inactive and woken only when its parts are set, with a single reskin carrying the given
	/// attack bonus.
	/// </summary>
	Fighter Fighter(string tag, Const.Champion champion, GameObject container, int bonusAttack)
	{
		GameObject go = Go(champion.ToString(), container);
		go.tag = tag;
		go.SetActive(false);
		go.AddComponent<Animator>();
		go.AddComponent<AvatarBounds>();
		Fighter f = go.AddComponent<Fighter>();
		f.champion = champion;
		f.keepDistSize = new Vector2(1, 2);
		Set(f, "damageTextBone", Go("Head", go).transform);
		Set(f, "projectileTargetBone", Go("Hip", go).transform);
		GameObject text = Go("DamageText", prefabs);
		text.AddComponent<UILabel>();
		text.AddComponent<DamageText>();
		text.AddComponent<TimedDestroy>();
		Set(f, "damageTextPrefab", text);
		ReskinInfo skin = new ReskinInfo { material = new Material((Shader)null), bonusAttack = bonusAttack };
		go.AddComponent<MaterialChanger>().reskins = new[] { skin };
		go.SetActive(true);
		return f;
	}

	/// <summary>
	/// Sets gameState for a GameState value and timingState otherwise. GetField finds only public
	/// fields here, so T must expose that field publicly. A repeated state replaces the earlier
	/// entry.
	/// </summary>
	GameObject Feedback<T>(object state) where T : Component
	{
		T c = Add<T>(f => f.GetType().GetField(state is Const.GameState ? "gameState" : "timingState").SetValue(f, state));
		return shown[state] = c.gameObject;
	}

	// The fight scene as the game and hud scenes hold it, at the given round, waiting in the VS intro.
	void Scene(int round, int bonusAttack = 0, int enemyAttacks = 0)
	{
		// a fresh start of the app: the fighters' shared filler clock starts again with the game time
		typeof(Fighter).GetField("lastFillerTime", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0f);
		prefabs = Go("Prefabs");
		prefabs.SetActive(false);
		// Ten rounds, each with one Aldebaran opponent.
		Add<OpponentLadder>(l => {
			l.opponentsList = Enumerable.Repeat(Const.OpponentType.Aldebaran, 10).ToArray();
			l.numOpponentsList = Enumerable.Repeat(1, 10).ToArray();
			l.PR_Range = Vector2.zero;
		});
		vars = Add<GlobalVars>(g => g.TBDataList = new List<ToyBoxData> { Toy(Const.Champion.Spartan), Toy(Const.Champion.Aldebaran), Toy(Const.Champion.Aztec) });
		Add<NotificationMgr>();
		Add<LocalizationMgr>();
		Add<FingerGestures>();
		// Two steps so the added managers start before the round and tutorial flags are set.
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		vars.RoundId = round;
		// Every tutorial type below None is marked shown.
		for (int t = 0; t < (int)Const.TutorialType.None; t++)
			vars.SetShownTutorialBox((Const.TutorialType)t);

		Add<LevelMgr>(m => m.levelTypes = new Const.LevelType[1]);
		GameObject starts = Go("StartPositions");
		Child<StartPos>(starts);
		Add<Level>(l => { l.useRandomStartPos = true; l.startPosContainerGO = starts; });

		// the game container: what the VS intro hides and OnVSEnd shows
		GameObject root = Go("GameRoot");
		GameObject container = Go("GameContainer", root);
		// The fighters are parented under these containers.
		KeepDistance keep = Add<KeepDistance>(k => {
			k.playerContainer = Go("PlayerContainer", k.gameObject);
			k.enemyContainer = Go("EnemyContainer", k.gameObject);
			k.floorCollider = Go("Floor", k.gameObject);
		}, container);
		player = Fighter("Player", Const.Champion.Spartan, keep.playerContainer, bonusAttack);
		enemy = Fighter("Enemy", Const.Champion.Aldebaran, keep.enemyContainer, 0);
		GameObject cam = Go("Main Camera", container);
		cam.tag = "MainCamera";
		cam.SetActive(false);
		cam.AddComponent<CameraTromboneFx>();
		// The camera frames the KeepDistance object and stays inactive until that target is set.
		cam.GetComponent<BoundsDetector>().framingTarget = keep.gameObject;
		cam.SetActive(true);
		GameObject switcher = Go("Switcher");
		switcher.SetActive(false);
		UICharacterSwitcher uiSwitcher = switcher.AddComponent<UICharacterSwitcher>();
		Add<AvatarSwitcherGame>(a => {
			a.startWithRandomPlayer = false;
			a.startWithRandomEnemy = false;
			Set(a, "switcher", uiSwitcher);
		}, container);
		game = Add<Game>(null, container);

		// the hud
		hudPanel = Go("HudPanel", Go("HudRoot"));
		hudPanel.AddComponent<Camera>();
		Add<HudListener>(h => {
			h.hudPanelGO = hudPanel;
			// Seven plain children created under the names of the fields they fill.
			foreach (string f in new[] { "hud", "hudFeedback", "pause", "noEnergy", "resultsScreen", "specialButtonsGO", "specialButtonsGO_NonClickable" })
				Set(h, f, Go(f, hudPanel));
			Set(h, "tutorialArrows", new GameObject[0]);
			Set(h, "pauseButton", Child<UIButton>(hudPanel));
			foreach (string f in new[] { "_hudPlayerName", "_hudEnemyName" })
			{
				GameObject label = Go(f, hudPanel);
				label.AddComponent<UILabel>();
				Set(h, f, label.AddComponent<UILabelCharacterName>());
			}
		}, hudPanel);
		Add<TutorialBoxMgr>(m => {
			List<TutorialBox> boxes = new List<TutorialBox>();
			for (int t = 0; t < (int)Const.TutorialType.None; t++)
			{
				TutorialBox box = Child<TutorialBox>(m.gameObject);
				Set(box, "_type", (Const.TutorialType)t);
				boxes.Add(box);
			}
			Set(m, "tutorials", boxes);
		});
		Add<UITutorialPopupMgr>(m => {
			for (int i = 0; i < m.popupGO.Length; i++)
				m.popupGO[i] = Go("Popup" + i, m.gameObject);
		});
		Add<HudSpecialButtonListener>(h => h.specialBtnsContainerGO = h.gameObject);
		Add<SlowMotionMgr>();
		Add<FloatingTextMgr>(m => m.floatingTextInfos = Enum.GetValues(typeof(Const.HudFloatingTextType)).Cast<Const.HudFloatingTextType>()
			.Select(t => new FloatingTextInfo { floatingTextType = t, floatingTextPrefab = Go(t.ToString(), prefabs) }).ToList());
		// One entry per difficulty with the range [enemyAttacks, enemyAttacks], so the enemy's
		// attack count is the same at any difficulty.
		Add<DifficultyMgr>(m => {
			foreach (Const.Difficulty d in Enum.GetValues(typeof(Const.Difficulty)))
			{
				NumAttacksByRound n = Child<NumAttacksByRound>(m.gameObject);
				Set(n, "_difficulty", d);
				Set(n, "numAttacksRange", new Vector2(enemyAttacks, enemyAttacks));
			}
		});
		Add<ChargerMgr>(m => {
			for (int i = 0; i < m.chargerGO.Length; i++)
				m.chargerGO[i] = Go("Charger" + i, m.gameObject);
			// A radial charger with three charges; three quick taps later fill it to a charge of
			// 1.
			UIChargerFiller charger = m.chargerGO[(int)Const.ChargerType.RadialFill].AddComponent<UIChargerFiller>();
			charger.numCharges = 3;
			charger.damageLabel = Child<UILabel>(charger.gameObject);
			charger.filler = Child<UITexture>(charger.gameObject);
		});
		// One swiper per direction, each with a label and an arrow.
		Add<SwiperMgr>(m => {
			foreach (FingerGestures.SwipeDirection d in new[] { FingerGestures.SwipeDirection.Up, FingerGestures.SwipeDirection.Down, FingerGestures.SwipeDirection.Left, FingerGestures.SwipeDirection.Right })
			{
				GameObject s = Go("Swipe" + d, m.gameObject);
				Child<UILabel>(s);
				UISwiperSimple swiper = s.AddComponent<UISwiperSimple>();
				swiper.swipeDirection = d;
				swiper.arrow = Child<UITexture>(s);
				m.swipersList.Add(swiper);
			}
		});
		Add<UIRadarMgr>(m => {
			UIRadar radar = Go("Radar", m.gameObject).AddComponent<UIRadar>();
			radar.radarArcGO = Go("Arc", radar.gameObject);
			radar.radarVerticalLineGO = Go("V", radar.gameObject);
			radar.radarHorizontalLineGO = Go("H", radar.gameObject);
			radar.radarCrosshairGO = Go("Crosshair", radar.gameObject);
			radar.radarCrosshairGO.AddComponent<UIWidgetDetectCollisionAgainstTag>();
			radar.gestureTutorial = Child<GestureTutorial>(radar.gameObject);
			radar.gestureType = Const.GestureType.Radar;
			m.uiRadar = radar;
		});
		// One triangle pattern with nodes 0, 1 and 2 and a line drawer.
		Add<DotConnectMgr>(m => {
			DotConnect dots = Go("Tri", m.gameObject).AddComponent<DotConnect>();
			for (int i = 0; i < 3; i++)
			{
				GameObject node = Go("Node" + i, dots.gameObject);
				node.AddComponent<UITexture>();
				Child<UILabel>(node);
				node.AddComponent<DotConnectNode>().nodeId = i;
			}
			Child<DotConnectLineDrawer>(dots.gameObject);
			m.patternsList = new List<DotConnect> { dots };
		});

		// the default pie: a thin miss slice (0..11 degrees), perfect up to 353, good after
		GameObject pieGO = Go("Pie");
		pieGO.SetActive(false);
		pieGO.AddComponent<Animator>();
		PieDrawer drawer = pieGO.AddComponent<PieDrawer>();
		drawer.pieAreas = new[] { new PieArea { good = 0.02f, perfect = 0.95f } };
		drawer.pieTextureMiss = Child<UITexture>(pieGO);
		drawer.pieTexturePerfect = Child<UITexture>(pieGO);
		drawer.pieTextureGood = Child<UITexture>(pieGO);
		pieGO.AddComponent<PieButtonStage>();
		pieGO.AddComponent<PieRampUpSfx>().duration = 2f;
		pie = pieGO.AddComponent<TimingMechanicAction>();
		// The needle Tap rotates.
		pie.marker = Child<UIPieMarkerRotator>(pieGO, "Needle");
		pieGO.SetActive(true);
		// Every slot holds the same pie, so whichever one the manager picks, Tap drives it.
		Add<TimingMechanicMgr>(m => m.timingMechanics = new[] { pie, pie, pie });

		foreach (Const.GameState s in new[] { Const.GameState.GetReady, Const.GameState.Fight, Const.GameState.Winner })
			Feedback<GameFeedback>(s);
		foreach (Const.TimingState s in new[] { Const.TimingState.Good, Const.TimingState.Perfect, Const.TimingState.Late })
			Feedback<ButtonFeedback>(s);

		// the VS intro
		VSMgr vs = Add<VSMgr>(v => {
			v.textures = Enumerable.Range(0, GlobalVars.NumChampions).Select(i => (Texture)new Texture2D(300, 400)).ToArray();
			v.containerGO = Go("VS", v.gameObject);
			v._uiTexturePlayer = Child<UITexture>(v.containerGO);
			v._uiTextureRival = Child<UITexture>(v.containerGO);
			v._uiLabelPlayer = Child<UILabel>(v.containerGO);
			v._uiLabelRival = Child<UILabel>(v.containerGO);
			v.gameContainerGO = container;
		});
		// The object whose OnVSEnd message starts the round.
		vsEnd = Child<VSChampionsCallback>(vs.containerGO).gameObject;
		Engine.Step(0.1f);
	}

	// VS end, then the camera intro and "get ready" until the round clock runs
	void StartRound()
	{
		LevelMgr.Instance.ShowLevel(); // GlobalVars.StartGame's part
		vsEnd.SendMessage("OnVSEnd");
		// Steps at 30 frames a second for up to 300 frames (10 s of game time) until pausing is
		// allowed. It then adds one more frame.
		for (int i = 0; i < 300 && !game.CanPause(); i++)
			Engine.Step(1f / 30f);
		Engine.Step(1f / 30f);
	}

	// The pie's controller ends its slide-in in Idle, whose clip calls ShowNeedle; then a tap with the
	// needle at the angle (miss up to 11 degrees, perfect up to 353, good after).
	void Tap(float angle, bool tap = true)
	{
		// Forces the controller into Idle and sends ShowNeedle by hand, as the clip's event would.
		pie.GetComponent<Animator>().Play("Base Layer.Idle");
		pie.SendMessage("ShowNeedle");
		Engine.Step(1f / 30f);
		// Rotated after a step, so the shown needle is in place before the press is read.
		pie.marker.transform.rotation = Quaternion.Euler(0, 0, angle);
		// With tap false nothing is pressed, which lets the timeout test share this setup.
		Engine.SetButton("Fire1", tap);
		Engine.Step(1f / 30f);
		Engine.SetButton("Fire1", false);
	}

	/// <summary>
	/// VS end should hand over the scene's fighters and start the camera intro. After 1.6 s the
	/// camera should follow the players with "get ready" on and the clock still full. After 3.1 s
	/// more the fight should be running and pausable.
	/// </summary>
	[Fact]
	public void VSEndStartsTheRoundWithTheLadderOpponentAndTheCameraIntroLeadsToTheCountdown()
	{
		Scene(6);
		Assert.Equal(Const.ChampionNames[(int)vars.Ladder.GetChampion(0)], VSMgr.Instance._uiLabelRival.text);
		LevelMgr.Instance.ShowLevel();
		vsEnd.SendMessage("OnVSEnd");
		Engine.Step(1f / 30f);
		Assert.Same(player, game.Player);
		Assert.Same(enemy, game.Enemy);
		Assert.Equal(CameraState.IntroTrombone, AutoFrameCamera.Instance.cameraState);
		Assert.False(game.CanPause());

		Engine.Run(1.6f);
		Assert.Equal(CameraState.FollowPlayers, AutoFrameCamera.Instance.cameraState);
		Assert.True(shown[Const.GameState.GetReady].activeSelf);
		Assert.Equal((float)Const.FightTime, game.countdownTimer);

		Engine.Run(3.1f);
		Assert.True(shown[Const.GameState.Fight].activeSelf);
		Assert.True(game.CanPause());
		Assert.True(game.countdownTimer < Const.FightTime);
	}

	/// <summary>
	/// A tap at 180 degrees lands in the perfect band. It should hide the pie and show perfect
	/// feedback, count one good-or-perfect hit, start a perfect move and end slow motion.
	/// </summary>
	[Fact]
	public void APerfectTapOnThePieGivesThePlayerAPerfectMove()
	{
		Scene(6);
		StartRound();
		Assert.True(TimingMechanicMgr.Instance.IsShowing);
		Assert.True(SlowMotionMgr.Instance.InSlowMotion);

		Tap(180);
		Assert.False(TimingMechanicMgr.Instance.IsShowing);
		Assert.True(shown[Const.TimingState.Perfect].activeSelf);
		Assert.Equal(1, TimingMechanicMgr.Instance.NumGoodOrPerfectHits);
		Assert.True(player.IsPerfectAttack());
		// The perfect move is expected to be counted in slot 1 of numAttacks.
		Assert.Equal(1, vars.playerStats.numAttacks[1]);
		Assert.False(SlowMotionMgr.Instance.InSlowMotion);
		Assert.Equal(0, enemy.GetAllAttacksCount());
	}

	/// <summary>
	/// With no tap, the prompt should time out as late. The hit count should drop from 2 to 1, the
	/// enemy should attack once instead of the player, and the too-late popup should stop time.
	/// </summary>
	[Fact]
	public void NoTapBeforeTheTimeoutIsLateTheEnemyAttacksAndTheTooLatePopupStopsTime()
	{
		Scene(6);
		StartRound();
		TimingMechanicMgr.Instance.NumGoodOrPerfectHits = 2;
		Tap(180, false);
		// 2.1 s with no press.
		Engine.Run(2.1f);
		Assert.False(TimingMechanicMgr.Instance.IsShowing);
		Assert.Equal(1, TimingMechanicMgr.Instance.NumGoodOrPerfectHits);
		Assert.True(shown[Const.TimingState.Late].activeSelf);
		Assert.Equal(1, enemy.GetAllAttacksCount());
		Assert.Equal(0, player.GetAllAttacksCount());
		Assert.True(UITutorialPopupMgr.Instance.popupGO[(int)Const.TutorialPopupType.TooLate].activeInHierarchy);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void AGoodTapsComboHurtsTheEnemyWithReskinAndPowerBonusesUntilItDies()
	{
		// Player reskin bonus 50 plus the equipped power special for the damage trace below.
		Scene(6, bonusAttack: 50);
		vars.SetEquippedSpecials(Const.Champion.Spartan, Const.SpecialType.Special04_Power, true);
		StartRound();
		// 356 degrees falls in the good band, which should start a combo move.
		Tap(356);
		Assert.True(player.IsComboAttack());
		player.SendMessage("OnComboAttack"); // the combo clip's hit event
		// combo 12 / divisor 1 * (1 + 50% reskin + 10% power)
		Assert.Equal(81f, enemy.Life);
		// 12 × 1.6 = 19.2, shown as -19; from full life 100 that leaves 81.
		Assert.Equal("-19", hudPanel.GetComponentInChildren<DamageText>().GetComponent<UILabel>().text);
		Assert.True(vars.playerStats.firstHitBonus);
		Assert.NotNull(hudPanel.transform.Find("FirstHit(Clone)"));

		// At 19 a hit, five more take 95 from 81, so the enemy should be dead and the player the
		// winner.
		for (int i = 0; i < 5; i++)
			player.SendMessage("OnComboAttack");
		Assert.True(game.IsGameOver);
		Assert.True(game.IsWinner);
	}

	[Fact]
	public void TheEnemyAttacksUpToItsDifficultyCountAndThePlayersLifeIsSaved()
	{
		// Difficulty range fixed at one attack, so a second attack must never come.
		Scene(6, enemyAttacks: 1);
		StartRound();
		Engine.Run(0.5f);
		Assert.Equal(1, enemy.GetAllAttacksCount());
		// Forces idle, giving the enemy a chance to attack again; the count must stay at 1.
		enemy.GetComponent<Animator>().Play("Base Layer.idle");
		Engine.Run(0.5f);
		Assert.Equal(1, enemy.GetAllAttacksCount());

		// Opens the hit window, then sends the hit event; the player's new life should be stored
		// as its life bar.
		enemy.SendMessage("CanHitTrue");
		enemy.SendMessage("OnComboAttack");
		Assert.True(player.Life < Const.FightersLife);
		Assert.Equal(player.Life, vars.GetLifeBar(Const.Champion.Spartan));
	}

	/// <summary>
	/// Touching a GrabberCollider while grabbing should grab the enemy, and the grab end event
	/// should release it.
	/// </summary>
	[Fact]
	public void TheGrabbersEndOfGrabReleasesTheGrabbedEnemy()
	{
		Scene(6);
		StartRound();
		player.SendMessage("CanGrabTrue");
		player.GetComponent<Animator>().Play("SMSpecialAttack.SpecialAttackBT");
		GameObject grabber = Go("Grabber", player.gameObject);
		grabber.AddComponent<GrabberCollider>();
		enemy.SendMessage("OnTriggerEnter", grabber.AddComponent<BoxCollider>());
		Assert.True(enemy.IsGrabbed);

		player.SendMessage("CanGrabFalse"); // the grab clip's end event
		Assert.False(enemy.IsGrabbed);
	}

	[Fact]
	public void AShooterWithoutABoneFiresAtTheOpponentFromItsSpawnPoint()
	{
		Scene(6);
		StartRound();
		GameObject projectile = Go("Projectile", prefabs);
		projectile.AddComponent<Rigidbody>();
		Child<Destructible>(projectile);
		ProjectileShooter shooter = player.gameObject.AddComponent<ProjectileShooter>();
		shooter.projectilePrefab = projectile;
		shooter.side = Const.ShooterSide.Center;
		player.gameObject.AddComponent<ProjectileShooterListener>();
		// Target bone offset (4, 1, 0) from the player; the expected velocity is this raw offset
		// times speed, not a unit direction.
		enemy.ProjectileTargetBone.position = player.transform.position + new Vector3(4, 1, 0);

		player.SendMessage("OnShootCenter"); // the throw clip's event
		// The spawned projectile is found by its generated name, suffixed with index 0.
		Rigidbody shot = GameObject.Find("_tmp_projectile_" + player.name + "_0").GetComponent<Rigidbody>();
		Assert.Equal(new Vector3(4, 1, 0) * shooter.speed, shot.velocity);
	}

	[Fact]
	public void AVoiceLineThatHasEndedIsNotPlayedAgainWhenThePauseEnds()
	{
		Scene(6);
		StartRound();
		FighterSfx sfx = player.gameObject.AddComponent<FighterSfx>();
		// 22050 samples at 44100 Hz is 0.5 s, so the 0.5 s run below lets it finish.
		sfx.sfxList = new List<FighterSfx.AvatarSfx> { new FighterSfx.AvatarSfx { sfxType = FighterSfx.AvatarSfxType.Taunt01, clip = AudioClip.Create("taunt", 22050, 1, 44100, false) } };
		AudioSource voice = player.GetComponent<AudioSource>();
		sfx.PlaySfx("Taunt01"); // the taunt clip's event
		Assert.True(voice.isPlaying);
		Engine.Run(0.5f);
		Assert.False(voice.isPlaying);

		// Pausing and resuming must not restart the finished clip.
		game.TogglePause();
		Engine.Step(1f / 30f);
		game.TogglePause();
		Engine.Step(1f / 30f);
		Assert.False(voice.isPlaying);
	}

	[Fact]
	public void AFullSwipeAfterAPerfectMoveChargesItsDamage()
	{
		// Round 4, where a gesture after a perfect move shows a swiper.
		Scene(4);
		StartRound();
		Tap(180);
		player.SendMessage("ShowGesture"); // the perfect move's clip event
		// Exactly one swiper must be active; its direction picks the drag below.
		UISwiperBase swiper = SwiperMgr.Instance.swipersList.Single(s => s.gameObject.activeSelf);
		Vector2 dir = swiper.swipeDirection == FingerGestures.SwipeDirection.Up ? Vector2.up
			: swiper.swipeDirection == FingerGestures.SwipeDirection.Down ? Vector2.down
			: swiper.swipeDirection == FingerGestures.SwipeDirection.Left ? Vector2.left : Vector2.right;
		// A 200-pixel drag from (640, 360) along the swiper's direction, released after one frame.
		Engine.SetMousePosition(new Vector3(640, 360, 0));
		Engine.SetMouseButton(0, true);
		Engine.Step(1f / 30f);
		Engine.SetMousePosition(new Vector3(640 + dir.x * 200, 360 + dir.y * 200, 0));
		Engine.Step(1f / 30f);
		Engine.SetMouseButton(0, false);
		Engine.Step(1f / 30f);
		Engine.Step(1f / 30f);
		Assert.Equal(1f, SwiperMgr.Instance.Charge);

		// 20 / 2 = 10, and 10 × 1.2 = 12; 100 − 12 leaves 88.
		player.SendMessage("OnComboAttack");
		// perfect 20 / divisor 2 * charge 1.2
		Assert.Equal(88f, enemy.Life);
	}

	[Fact]
	public void RapidTapsFillTheChargerDotsPressedInOrderCompleteAndARadarMissIdlesThePlayer()
	{
		Scene(6);
		StartRound();
		Tap(180);
		player.SendMessage("ShowGesture"); // this round's progression gives the radial charger
		Assert.True(ChargerMgr.Instance.IsShowing());
		// Three press and release pairs, one per charge of the charger's three, should bring the
		// charge to 1.
		for (int i = 0; i < 3; i++)
		{
			Engine.SetButton("Fire1", true);
			Engine.Step(1f / 30f);
			Engine.SetButton("Fire1", false);
			Engine.Step(1f / 30f);
		}
		Assert.Equal(1f, ChargerMgr.Instance.Charge);
		// After 2.6 s the charger should have hidden.
		Engine.Run(2.6f);
		Assert.False(ChargerMgr.Instance.IsShowing());

		// Holds Fire1 while hovering each node in id order; the pattern should count as completed.
		DotConnectMgr.Instance.ShowPattern(Const.DotConnectType.Tri);
		Engine.SetButton("Fire1", true);
		foreach (DotConnectNode node in DotConnectMgr.Instance.CurrentPattern.NodesList.OrderBy(n => n.nodeId))
		{
			UICamera.hoveredObject = node.gameObject;
			Engine.Step(1f / 30f);
		}
		Engine.SetButton("Fire1", false);
		Assert.True(DotConnectMgr.Instance.IsCompleted);

		// With the radar tutorial marked shown, two taps that miss should leave the player idle.
		vars.SetHasShownGestureTutorial(Const.GestureType.Radar, true);
		UIRadarMgr.Instance.ShowRadar(true);
		Assert.False(player.IsIdle());
		for (int i = 0; i < 2; i++)
		{
			Engine.SetButton("Fire1", true);
			Engine.Step(1f / 30f);
			Engine.SetButton("Fire1", false);
			Engine.Step(1f / 30f);
		}
		Assert.True(player.IsIdle());
	}

	[Fact]
	public void TheDotLinesStartAtTheirFirstNodes()
	{
		// Runs without StartRound; the nodes are placed at (id × 100, id × 50).
		Scene(6);
		DotConnect dots = DotConnectMgr.Instance.patternsList[0];
		foreach (DotConnectNode node in dots.NodesList)
			node.transform.localPosition = new Vector3(node.nodeId * 100, node.nodeId * 50, 0);
		DotConnectMgr.Instance.ShowPattern(Const.DotConnectType.Tri);
		Transform lines = dots.GetComponentInChildren<DotConnectLineDrawer>().transform;
		// Lines line00 and line01 should start at nodes 0 and 1.
		foreach (DotConnectNode node in dots.NodesList.Where(n => n.nodeId < 2))
			Assert.Equal(node.transform.localPosition, lines.Find("line0" + node.nodeId).localPosition);
	}

	[Fact]
	public void ADotsRequestWhileAPatternShowsIsIgnoredAndTheTimeoutHidesTheShownOne()
	{
		Scene(6);
		StartRound();
		DotConnect tri = DotConnectMgr.Instance.patternsList[0];
		// A copy of the triangle pattern is added to the list, so the second request has a second
		// pattern to choose from.
		GameObject quad = (GameObject)UnityEngine.Object.Instantiate(tri.gameObject);
		quad.transform.SetParent(tri.transform.parent, false);
		DotConnectMgr.Instance.patternsList.Add(quad.GetComponent<DotConnect>());
		DotConnectMgr.Instance.ShowPattern(Const.DotConnectType.Tri);
		DotConnectMgr.Instance.ShowPattern(Const.DotConnectType.Quad);
		// The request made while the triangle shows is ignored.
		Assert.Same(tri, DotConnectMgr.Instance.CurrentPattern);

		// Half a second past the manager's duration, the shown pattern should be hidden and
		// switched off.
		Engine.Run(DotConnectMgr.Instance.duration + 0.5f);
		Assert.False(DotConnectMgr.Instance.IsShowing);
		Assert.False(tri.gameObject.activeSelf);
	}

	[Fact]
	public void ARadarWithoutATutorialTakesTheTaps()
	{
		Scene(6);
		StartRound();
		// With no gesture tutorial, two taps should complete the radar.
		UIRadarMgr.Instance.uiRadar.gestureTutorial = null;
		UIRadarMgr.Instance.ShowRadar(true);
		for (int i = 0; i < 2; i++)
		{
			Engine.SetButton("Fire1", true);
			Engine.Step(1f / 30f);
			Engine.SetButton("Fire1", false);
			Engine.Step(1f / 30f);
		}
		Assert.True(UIRadarMgr.Instance.uiRadar.IsCompleted);
	}
}
