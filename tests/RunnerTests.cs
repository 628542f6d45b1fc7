/*
 * Drives the runner minigame, the return and delivery reminders, the toy builder and the supplies
 * crafting screen. Each test builds its scene objects by hand and wakes them, then sends the
 * messages that touches, triggers and animation events would send. BuildRunnerScene fills the
 * game, stage, runnerRoot, mg and hud fields, and it must run before Tap, which reads hud and
 * mg.Player. The Animators added here are given no controller, so Controller plays the state that
 * the set bool names. That is why each tap or hit that should change the runner's state is
 * followed by Controller or by an engine step.
 */
using UnityEngine;
using Xunit;

public class RunnerTests : GameTest
{
	/// <summary>
	/// The asserts compare materials only by name, so the shader matters only for creating them; a
	/// reskin check looks for a name such as "Viking1".
	/// </summary>
	static Material Mat(string name)
	{
		Material m = new Material(Shader.Find("Diffuse"));
		m.name = name;
		return m;
	}

	/// <summary>
	/// BuildRunnerScene fills all of these; the reminder and builder tests set only game.
	/// </summary>
	GlobalVars game;
	GameObject stage, runnerRoot;
	MGRunner mg;
	MGRunnerHudListener hud;
	GameObject obstaclePrefab;

	// the menus' stage and the runner scene beside them, as the scenes hold them; the selected toy is Viking with skin 1
	void BuildRunnerScene()
	{
		// Both toys are added to TBDataList inside the inspector callback, so the list holds
		// Spartan and Viking by the time GlobalVars is woken; Viking is second, so it is picked by
		// champion rather than by position.
		game = Add<GlobalVars>(g =>
		{
			foreach (Const.Champion c in new[] { Const.Champion.Spartan, Const.Champion.Viking })
				g.TBDataList.Add(Add<ToyBoxData>(t => t.champion = c));
		});
		// GlobalVars runs for 0.1 seconds before the selected toy and its equipped skin are
		// changed.
		Engine.Run(0.1f);
		game.SetSelectedTBDataByChampion(Const.Champion.Viking);
		game.SetEquippedReskin(Const.Champion.Viking, 1);
		// The stage starts inactive; the quit path is expected to turn it on while the runner root
		// goes off.
		stage = new GameObject("stage");
		stage.SetActive(false);
		// The stage reaches MainMenuListener through its non-public _stageGO field, and
		// PersistentSceneMgr joins the same menu object after it has woken.
		Add<MainMenuListener>(m => Set(m, "_stageGO", stage), new GameObject("mainmenu")).gameObject.AddComponent<PersistentSceneMgr>();

		// The runner root stays inactive while its children are built, so every component below it
		// wakes together when the root is switched on at the end.
		runnerRoot = new GameObject("runner");
		runnerRoot.SetActive(false);
		GameObject cam = Child(runnerRoot, "camera");
		// The MainCamera tag lets Camera.main find this object; the hit check reads its position
		// to see that PerlinShake moved it off the origin.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<PerlinShake>();
		GameObject music = Child(runnerRoot, "music");
		music.AddComponent<AudioSource>();
		MusicRunner musicRunner = music.AddComponent<MusicRunner>();
		// The clips are four one-second mono clips at 44100 Hz; after one score the hit check
		// expects the layer source music/audioSrc01 at full volume.
		AudioClip[] clips = new AudioClip[4];
		for (int i = 0; i < clips.Length; i++)
			clips[i] = AudioClip.Create("layer" + i, 44100, 1, 44100, false);
		Set(musicRunner, "audioClips", clips);
		// The clip is named gameover so that the death check can recognise it on the music source
		// by name.
		Set(musicRunner, "gameOverClip", AudioClip.Create("gameover", 44100, 1, 44100, false));
		GameObject fx = Child(runnerRoot, "fx");
		fx.AddComponent<AudioSource>();
		fx.AddComponent<FxEmitter>().hitSfxClips = new[] { AudioClip.Create("hit", 4410, 1, 44100, false) };

		// an obstacle: a trigger and a wall side by side under one moving root
		GameObject assets = new GameObject("assets");
		// The assets parent is never activated, so the prefab with its Shifter, trigger and Wall
		// stays inert; the obstacles the asserts read come from the spawner's ObstacleList.
		assets.SetActive(false);
		obstaclePrefab = Child(assets, "obstacle");
		obstaclePrefab.AddComponent<Shifter>();
		// The runner is handed this trigger collider in OnTriggerEnter; the Break and Swiggle
		// bools that the asserts read live on the wall's Animator.
		Child(obstaclePrefab, "trigger").AddComponent<BoxCollider>().isTrigger = true;
		GameObject wall = Child(obstaclePrefab, "wall");
		wall.AddComponent<Animator>();
		wall.AddComponent<Wall>();
		Child(runnerRoot, "spawner").AddComponent<ObstacleSpawner>().obstaclePrefab = obstaclePrefab;

		GameObject switcher = Child(runnerRoot, "players");
		// Both champions get a player object, and the switcher is expected to leave only the
		// selected Viking active.
		foreach (Const.Champion c in new[] { Const.Champion.Spartan, Const.Champion.Viking })
		{
			GameObject p = Child(switcher, c.ToString());
			p.tag = "Player";
			p.AddComponent<Animator>();
			p.AddComponent<AudioSource>();
			p.AddComponent<Runner>().champion = c;
			p.AddComponent<RunnerCollider>();
			// The body starts with skin0, so a later "Viking1" material proves
			// MaterialChangerRunner applied the equipped reskin 1.
			Child(p, "body").AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { Mat("skin0") };
			MaterialChangerRunner mc = p.AddComponent<MaterialChangerRunner>();
			mc.reskins = new ReskinInfo[2];
			mc.reskins[0].material = Mat(c + "0");
			mc.reskins[1].material = Mat(c + "1");
		}
		// With the random start off, the selected toy alone decides which player is shown.
		switcher.AddComponent<AvatarSwitcherRunner>().startWithRandomPlayer = false;

		GameObject hudGO = Child(runnerRoot, "hud");
		hud = hudGO.AddComponent<MGRunnerHudListener>();
		// The hud and pause fields are written by name through reflection; the pause test reads
		// pausePanel's activeSelf.
		Set(hud, "hud", Child(hudGO, "panel"));
		Set(hud, "pause", Child(hudGO, "pausePanel"));
		mg = Child(runnerRoot, "game").AddComponent<MGRunner>();
		// MGRunner's three labels are non-public serialized fields, so each is filled with Set
		// before the root wakes.
		foreach (string label in new[] { "labelMaxHits", "labelNumHits", "labelTapToBegin" })
			Set(mg, label, Child(mg.gameObject, label).AddComponent<UILabel>());
		Set(mg, "tutorialHelp", Child(mg.gameObject, "help"));
		Set(mg, "tutorialHand", Child(mg.gameObject, "hand"));
		// Activating the root wakes the whole runner hierarchy at once, and one 0.02-second step
		// passes before any tap.
		runnerRoot.SetActive(true);
		Engine.Step(0.02f);
	}

	static Animator AnimatorOf(Runner r) { return r.GetComponent<Animator>(); }

	// the runner's animator controller: a set bool takes the runner into its state
	static void Controller(Runner r)
	{
		Animator a = AnimatorOf(r);
		// Only Death and Run are mapped, and Death wins when both are set; any other bool, such as
		// Attack, leaves the current state alone.
		if (a.GetBool("Death")) a.Play("Base Layer.Death");
		else if (a.GetBool("Run")) a.Play("Base Layer.Run");
	}

	/// <summary>
	/// The HUD receives the touch message first, then Controller moves the player's animator into
	/// whatever state the touch set.
	/// </summary>
	void Tap()
	{
		hud.SendMessage("OnTouch");
		Controller(mg.Player);
	}

	/// <summary>
	/// Runs one round end to end: a start, a hit that breaks a wall, a death from a wall that was
	/// not attacked, and a restart by tap.
	/// </summary>
	[Fact]
	public void TapRunsAndAttacksAWallThatBreaksSpeedsUpAndScoresWhileAnUnattackedWallKillsAndATapRestarts()
	{
		BuildRunnerScene();
		Runner player = mg.Player;
		Assert.Equal(Const.Champion.Viking, player.champion);
		Assert.False(runnerRoot.transform.Find("players/Spartan").gameObject.activeSelf);
		Assert.Equal("Viking1", player.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterials[0].name);
		UILabel tapToBegin = mg.transform.Find("labelTapToBegin").GetComponent<UILabel>();
		Assert.True(tapToBegin.enabled);

		// After the first tap and two seconds of running, the tap label is hidden and the spawner
		// holds an obstacle that has moved below x = 10.
		Tap();
		Assert.True(player.IsRunning());
		Engine.Run(2f);
		Assert.False(tapToBegin.enabled);
		ObstacleSpawner spawner = ObstacleSpawner.Instance;
		Assert.NotEmpty(spawner.ObstacleList);
		GameObject obstacle = spawner.ObstacleList[0];
		Assert.True(obstacle.transform.position.x < 10f);

		// attack: the swing's event opens the window, then the wall reaches the runner
		Tap();
		// The second tap only sets Attack; the hit must come from OnStartAttack followed by the
		// trigger, not from the tap itself.
		Assert.True(AnimatorOf(player).GetBool("Attack"));
		player.SendMessage("OnStartAttack");
		player.SendMessage("OnTriggerEnter", obstacle.transform.Find("trigger").GetComponent<Collider>());
		// One hit scores 1 and raises Time.timeScale to RunnerMinTimeScale times
		// RunnerFasterMultiplier.
		Assert.Equal(1, mg.RunnerScore);
		Assert.Equal(Const.RunnerMinTimeScale * Const.RunnerFasterMultiplier, Time.timeScale, 4);
		// Pausing and unpausing must bring back the raised time scale, not the minimum one.
		hud.SendMessage("OnTogglePause");
		hud.SendMessage("OnTogglePause");
		Assert.Equal(Const.RunnerMinTimeScale * Const.RunnerFasterMultiplier, Time.timeScale, 4);
		Assert.True(obstacle.transform.Find("wall").GetComponent<Animator>().GetBool("Break"));
		// After OnEndAttack closes the attack and one step passes, the camera has shaken away from
		// zero and the second music layer plays at full volume.
		player.SendMessage("OnEndAttack");
		Engine.Step(0.05f);
		Assert.NotEqual(Vector3.zero, Camera.main.transform.position);
		AudioSource secondLayer = runnerRoot.transform.Find("music/audioSrc01").GetComponent<AudioSource>();
		Assert.Equal(1f, secondLayer.volume);

		// Three more seconds bring a newer obstacle, the last in the list. With no attack open,
		// its trigger makes the wall swiggle and sets Death. IsDead holds only after Controller
		// plays that state.
		Engine.Run(3f);
		obstacle = spawner.ObstacleList[spawner.ObstacleList.Count - 1];
		player.SendMessage("OnTriggerEnter", obstacle.transform.Find("trigger").GetComponent<Collider>());
		Assert.True(obstacle.transform.Find("wall").GetComponent<Animator>().GetBool("Swiggle"));
		Controller(player);
		Assert.True(player.IsDead());
		// On death the music source switches to the gameover clip; one step later Swiggle is
		// cleared and the hits label shows "1".
		Assert.Equal("gameover", runnerRoot.transform.Find("music").GetComponent<AudioSource>().clip.name);
		Engine.Step(0.02f);
		Assert.False(obstacle.transform.Find("wall").GetComponent<Animator>().GetBool("Swiggle"));
		Assert.Equal("1", mg.transform.Find("labelNumHits").GetComponent<UILabel>().text);
		Assert.True(tapToBegin.enabled);

		// A tap after death restarts the round: the player goes idle, the score and obstacle list
		// empty, and the time scale drops back to the minimum.
		Tap();
		Engine.Step(0.02f);
		Assert.True(player.IsIdle());
		Assert.Equal(0, mg.RunnerScore);
		Assert.Empty(spawner.ObstacleList);
		Assert.Equal((float)Const.RunnerMinTimeScale, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTheRunARestartMessageStartsAgainAndQuitShowsTheStage()
	{
		BuildRunnerScene();
		Tap();
		Engine.Run(2f);
		GameObject obstacle = ObstacleSpawner.Instance.ObstacleList[0];
		// The obstacle's x is recorded before the pause; a second of paused frames must leave it
		// unchanged.
		float x = obstacle.transform.position.x;

		hud.SendMessage("OnTogglePause");
		Assert.True(runnerRoot.transform.Find("hud/pausePanel").gameObject.activeSelf);
		Engine.Run(1f);
		Assert.Equal(x, obstacle.transform.position.x);

		// OnRestart from the pause menu resets the round as a tap after death does, and it also
		// hides the pause panel.
		hud.SendMessage("OnRestart");
		Engine.Step(0.02f);
		Assert.True(mg.Player.IsIdle());
		Assert.Empty(ObstacleSpawner.Instance.ObstacleList);
		Assert.False(runnerRoot.transform.Find("hud/pausePanel").gameObject.activeSelf);
		Assert.Equal((float)Const.RunnerMinTimeScale, Time.timeScale);

		// Quitting switches the runner root off, shows the menu stage and restores a time scale of
		// 1.
		hud.SendMessage("OnQuitGame");
		Assert.False(runnerRoot.activeSelf);
		Assert.True(stage.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// The ids come from each notification's userInfo and are sorted, so the comparison ignores
	/// scheduling order; a string sort puts "Day15" before "Day2".
	/// </summary>
	static string[] ScheduledIds()
	{
		System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
		foreach (LocalNotification n in NotificationServices.scheduledLocalNotifications)
			ids.Add((string)n.userInfo["id"]);
		ids.Sort();
		return ids.ToArray();
	}

	[Fact]
	public void EachMinuteOutOfAFightTheReturnRemindersAreReplacedAndADeliveryReminderGoesWhenDeliveredNow()
	{
		game = Add<GlobalVars>();
		Add<NotificationMgr>();
		// Sixty-one seconds in half-second steps crosses the first minute, after which the five
		// return reminders are scheduled and Day2 fires about 48 hours ahead.
		Engine.Run(61f, 0.5f);
		string[] reminders = { "ComeBack", "Day15", "Day2", "Day30", "Day7" };
		Assert.Equal(reminders, ScheduledIds());
		LocalNotification day2 = System.Array.Find(NotificationServices.scheduledLocalNotifications, n => (string)n.userInfo["id"] == "Day2");
		Assert.InRange((day2.fireDate - System.DateTime.Now).TotalHours, 47.9, 48.1);

		// A minute later the same ids are present, but Day2 is a new notification object, so the
		// set was rescheduled.
		Engine.Run(60f, 0.5f);
		Assert.Equal(reminders, ScheduledIds());
		Assert.NotSame(day2, System.Array.Find(NotificationServices.scheduledLocalNotifications, n => (string)n.userInfo["id"] == "Day2"));

		// Buying the Shark toy adds a Toy_Shark reminder, and delivering it at once removes that
		// reminder again.
		ToyBoxData toy = Add<ToyBoxData>(t => t.champion = Const.Champion.Shark);
		game.BuyToyBox(toy);
		Assert.Contains("Toy_Shark", ScheduledIds());
		game.DeliverNowTB(toy);
		Assert.Equal(reminders, ScheduledIds());

		// two parts of one toy on their way: delivering one now keeps the other's reminder
		UpgradeData helmet = Add<UpgradeData>(u => { u.champion = Const.Champion.Shark; u.levelId = 2; }), torso = Add<UpgradeData>(u => { u.champion = Const.Champion.Shark; u.levelId = 2; u.upgradePart = Const.UpgradePart.Torso; });
		// Both parts are bought, so two delivery reminders exist before the helmet is delivered.
		game.BuyUpgradePart(helmet);
		game.BuyUpgradePart(torso);
		game.DeliverNowAndEquipUP(helmet);
		// Delivering the helmet must not remove the torso's reminder, which is keyed by
		// BOTNotifications.GetDeliveryId.
		Assert.Contains(BOTNotifications.GetDeliveryId(torso), ScheduledIds());
	}

	[Fact]
	public void TheBuilderShowsTheCurrentToyAndItsSilhouetteFilledByTheOwnedPieces()
	{
		game = Add<GlobalVars>();
		Engine.Run(0.1f);
		// All six Samurai pieces, 0 through 5, are marked owned before the builder objects exist.
		for (int piece = 0; piece < 6; piece++)
			game.SetOwnedToyPieces(Const.Champion.Samurai, piece);

		GameObject root = new GameObject("builder");
		root.SetActive(false);
		// Two toys and two silhouettes, for champions 0 and 1, sit under one inactive root so that
		// they wake together with BuilderMgr and its parts.
		FighterBuilder[] builders = new FighterBuilder[2];
		UISilhouetteFiller[] silhouettes = new UISilhouetteFiller[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject toy = Child(root, "toy" + i);
			toy.AddComponent<Animator>();
			Child(toy, "body").AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { Mat("body") };
			toy.AddComponent<MaterialChanger>().reskins = new ReskinInfo[] { new ReskinInfo { material = Mat("skin") } };
			builders[i] = toy.AddComponent<FighterBuilder>();
			// A Fighter is read from the same object right after FighterBuilder is added, so this
			// relies on that add also bringing a Fighter.
			builders[i].GetComponent<Fighter>().champion = (Const.Champion)i;
			builders[i].GetComponent<Fighter>().isMenuFighter = true;
			GameObject silhouette = Child(root, "silhouette" + i);
			silhouette.AddComponent<UITexture>();
			silhouettes[i] = silhouette.AddComponent<UISilhouetteFiller>();
			silhouettes[i].champion = (Const.Champion)i;
		}
		BuilderMgr mgr = root.AddComponent<BuilderMgr>();
		mgr._builderToys = root.AddComponent<BuilderToys>();
		mgr._builderToys.builders = builders;
		mgr._builderSilhouettes = root.AddComponent<BuilderSilhouettes>();
		mgr._builderSilhouettes.silhouettes = silhouettes;
		root.SetActive(true);
		Engine.Step(0.1f);

		// Only the current toy, champion 0, and its silhouette are expected active, with the
		// silhouette's fill at 0.4.
		Assert.True(builders[0].gameObject.activeSelf);
		Assert.False(builders[1].gameObject.activeSelf);
		Assert.True(silhouettes[0].gameObject.activeSelf);
		Assert.False(silhouettes[1].gameObject.activeSelf);
		Assert.Equal(0.4f, silhouettes[0].GetComponent<UITexture>().fillAmount, 4);
	}

	[Fact]
	public void TheSuppliesListShowsEachSupplyAndThreeLikeIngredientsCraftTheirResult()
	{
		// The supply prefab stays under an inactive parent; its UISupply points at the icon
		// texture and the level label that each row is checked through.
		GameObject assets = new GameObject("assets");
		assets.SetActive(false);
		GameObject supplyPrefab = Child(assets, "supply");
		UISupply prefabSupply = supplyPrefab.AddComponent<UISupply>();
		supplyPrefab.AddComponent<BOTDragDropItem>();
		prefabSupply._typeTexture = Child(supplyPrefab, "icon").AddComponent<UITexture>();
		prefabSupply._levelLabel = Child(supplyPrefab, "level").AddComponent<UILabel>();
		Texture burger = new Texture2D(64, 64);

		// There are four supplies, all at level 2: burger, burger, hot dog, burger. Only Burger is
		// given a texture.
		UISuppliesFiller filler = Add<UISuppliesFiller>(f =>
		{
			f.gameObject.AddComponent<UIScrollView>();
			Child(f.gameObject, "grid", typeof(UIGrid), typeof(UIDragDropContainer));
			f.supplyPrefab = supplyPrefab;
			f.suppliesTextures[(int)Const.SupplyTypes.Burger] = burger;
			foreach (Const.SupplyTypes type in new[] { Const.SupplyTypes.Burger, Const.SupplyTypes.Burger, Const.SupplyTypes.HotDog, Const.SupplyTypes.Burger })
				f.supplyInfoList.Add(new SupplyInfo { type = type, level = 2 });
		});
		// Each of the three ingredient slots is a grid that accepts drops, and the label under the
		// result shows the crafting outcome.
		UICraftingResult result = Add<UICraftingResult>(r =>
		{
			Child(r.gameObject, "result").AddComponent<UILabel>();
			r.ingredients = new UIGrid[3];
			for (int i = 0; i < 3; i++)
				r.ingredients[i] = Child(r.gameObject, "slot" + i, typeof(UIGrid), typeof(UIDragDropContainer)).GetComponent<UIGrid>();
		});
		Engine.Step(0.1f);

		// After one step the grid has a row for each supply, the first showing the burger icon and
		// "2", and the empty crafting area reads "?".
		UIGrid grid = filler.GetComponentInChildren<UIGrid>();
		Assert.Equal(4, grid.GetChildList().size);
		UISupply first = grid.GetChild(0).GetComponent<UISupply>();
		Assert.Same(burger, first._typeTexture.mainTexture);
		Assert.Equal("2", first._levelLabel.text);
		UILabel label = result.GetComponentInChildren<UILabel>();
		Assert.Equal("?", label.text);

		// supplies dragged from the list onto the three slots, and the hot dog back
		for (int i = 0; i < 3; i++)
			DragOnto(grid.GetChild(0), result.ingredients[i]);
		// Each drag takes whatever row is first in the grid; the asserts expect one row left
		// behind and "..." for the three unlike ingredients.
		Engine.Step(0.1f);
		Assert.Equal(1, grid.GetChildList().size);
		Assert.Equal("...", label.text);
		// The third slot's supply returns to the grid and the grid's first row takes its place;
		// three like ingredients then show "B".
		DragOnto(result.ingredients[2].GetChild(0), grid);
		DragOnto(grid.GetChild(0), result.ingredients[2]);
		Engine.Step(0.1f);
		Assert.Equal("B", label.text);
	}

	// the event camera ends a drag with the surface under the touch as its hovered object
	static void DragOnto(Transform row, UIGrid surface)
	{
		// Making the grid's object the hovered one gives the row's OnDragEnd the same drop target
		// a real touch would.
		UICamera.hoveredObject = surface.gameObject;
		row.gameObject.SendMessage("OnDragEnd");
	}
}
