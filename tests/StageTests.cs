/*
 * Checks how the menu scene's screens hand control to each other: main menu, stage brief, skin
 * carousel, upgrade panel, stores, energy banner and fight. Build creates the data and managers
 * and runs 0.1 s so they start. It then sets the round, unlocks and selects the Spartan, wires
 * each screen object into its listener or controller by field name, and runs another 0.2 s. The
 * fields keep the objects that tests press or read. Tests drive the screens with SendMessage,
 * Escape and Engine, and one test calls Restart and Build again to check that a purchase is kept.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus' scene: main menu, stage (brief, skins, upgrades), toy store, my toys, capsule, settings,
/// specials and currency store, the energy banner over them, and the boot objects under it all.
/// </summary>
public class StageTests : GameTest
{
	/// <summary>
	/// Set only by Build; the currency-counter test does not use them.
	/// </summary>
	GlobalVars game;
	MainMenuListener menu;
	EnergyBannerListener banner;
	StageListener stageListener;
	GameObject mainMenu, stage, toyStore, specials, store, brief, reskinPanel, upgradePanel, stageButton, upgradeButton, fight;
	Fighter spartan, viking;
	UILabel nameLabel, descLabel, weaponLabel, specialLabel, fightLabel;
	UIScrollView reskinView;
	UILabel reskinPrice, reskinName, upgradeDesc, upgradePrice;
	UISlider attackSlider;
	UpgradeData helmet1, helmet2;
	UILabelToyLocked lockLabel;
	GameObject map, loader;

	static GameObject Go(string name, GameObject parent = null, bool active = true)
	{
		// SetParent with worldPositionStays false keeps the new object's local transform unchanged
		// under the parent; the active flag is applied last.
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	static T Label<T>(GameObject parent) where T : Component
	{
		// UILabel goes on before T so T finds its label already attached.
		GameObject go = Go(typeof(T).Name, parent);
		go.AddComponent<UILabel>();
		return go.AddComponent<T>();
	}

	Fighter StageFighter(Const.Champion champion, params ReskinInfo[] reskins)
	{
		// The fighter is assembled inactive and activated only once its parts exist, then started
		// in the idle state of the base layer.
		GameObject go = Go(champion.ToString(), null, false);
		go.tag = "Player";
		go.AddComponent<Animator>();
		go.AddComponent<AvatarBounds>();
		Fighter f = go.AddComponent<Fighter>();
		f.champion = champion;
		f.isMenuFighter = true;
		GameObject bone = Go("bone", go);
		Set(f, "damageTextBone", bone.transform);
		go.AddComponent<AvatarUpgrade>().helperInfos = new List<HelperInfo>();
		// Every upgrade part gets a helper entry pointing at the same bone, so any part has
		// somewhere to attach.
		foreach (Const.UpgradePart part in Enum.GetValues(typeof(Const.UpgradePart)))
			go.GetComponent<AvatarUpgrade>().helperInfos.Add(new HelperInfo { upgradePart = part, bone = bone.transform });
		// A single body renderer and material that MaterialChanger swaps for the skins passed in.
		Go("body", go).AddComponent<SkinnedMeshRenderer>().materials = new Material[] { new Material(Shader.Find("x")) };
		go.AddComponent<MaterialChanger>().reskins = reskins;
		go.SetActive(true);
		go.GetComponent<Animator>().Play("Base Layer.idle");
		return f;
	}

	static ReskinInfo Skin(string name, int coins, int diamonds)
	{
		// Each skin gets its own icon and a material named after the skin, so a test can tell
		// which skin is worn from the material name.
		return new ReskinInfo { name = name, priceCoins = coins, priceDiamonds = diamonds, iconTexture = new Texture2D(8, 8), material = new Material(Shader.Find("x")) { name = name } };
	}

	void Build(int round)
	{
		List<ToyBoxData> toys = new List<ToyBoxData>();
		// Only the Viking costs 500 coins, while every other toy costs 90000; each toy's
		// description, weapon and special keys are built from its champion name.
		foreach (Const.Champion c in Enum.GetValues(typeof(Const.Champion)))
			toys.Add(Add<ToyBoxData>(t => { t.champion = c; t.priceCoins = c == Const.Champion.Viking ? 500 : 90000; t.ShortDescriptionKey = "Desc." + c; t.WeaponAbilityKey = "Weapon." + c; t.SpecialAttackKey = "Special." + c; }));
		game = Add<GlobalVars>(g => g.TBDataList.AddRange(toys));
		// NUM_ROUNDS rounds with one opponent each.
		Add<OpponentLadder>(l => { l.opponentsList = new Const.OpponentType[Const.NUM_ROUNDS]; l.numOpponentsList = new int[Const.NUM_ROUNDS]; for (int i = 0; i < Const.NUM_ROUNDS; i++) l.numOpponentsList[i] = 1; });
		Add<NotificationMgr>();
		Add<LevelMgr>();
		Add<PersistentSceneMgr>();
		Add<FacebookSaveData>();
		Add<FacebookMgr>();
		// The managers start before the round is set and the Spartan is unlocked and selected, so
		// the screens built below find an owned, selected toy.
		Engine.Run(0.1f);
		game.RoundId = round;
		game.UnlockToy(toys[(int)Const.Champion.Spartan]);
		game.SetSelectedTBDataByChampion(Const.Champion.Spartan);

		// The MainCamera tag makes Camera.main return this camera; the upgrade controller takes
		// both of its cameras from Camera.main.
		Go("MainCamera").AddComponent<Camera>().tag = "MainCamera";
		GameObject box = Go("TextBox", null, false);
		Label<UILabelLocalized>(box);
		// Every text box type shares one inactive prefab with a localized label and is marked
		// single instance.
		Add<TextBoxMgr>(m => { m.tbInfoList = new List<TextBoxInfo>(); foreach (Const.TextBoxType t in Enum.GetValues(typeof(Const.TextBoxType))) m.tbInfoList.Add(new TextBoxInfo { type = t, txtBoxPrefab = box, singleInstance = true }); });
		Add<DialogController>(d => { d.dialogComponentList = new List<DialogComponent>(); Set(d, "dialogsList", new List<DialogData>()); });
		Add<DragMouseOrbit>(o => { o.gameObject.AddComponent<UICamera>(); o.target = o.transform; });

		mainMenu = Go("MainMenu");
		toyStore = Go("ToyStore");
		// The toy store and specials are hidden only after their listeners are attached; my toys,
		// capsule, settings, currency store and stage start hidden.
		Add<ToyStoreListener>(null, toyStore);
		toyStore.SetActive(false);
		GameObject myToys = Go("MyToys", null, false);
		Add<MyToysTutorial>(t => t.labelGOs = new GameObject[0]);
		GameObject capsule = Go("Capsule", null, false), settings = Go("Settings", null, false);
		specials = Go("Specials");
		Add<SpecialAttackListener>(null, specials);
		specials.SetActive(false);
		store = Go("CurrencyStore", null, false);
		Add<CurrencyStoreController>(null, store);
		stage = Go("Stage", null, false);
		GameObject gui = Go("GUI");
		ZoomController zoom = Add<ZoomController>(z => z.guiGO = gui);
		menu = Add<MainMenuListener>(m =>
		{
			// Each tuple pairs a private field name with the screen the menu opens through it.
			foreach (var f in new[] { ("_stageGO", stage), ("_toyStoreGO", toyStore), ("_myToysGO", myToys), ("_capsuleGO", capsule), ("_settingsGO", settings), ("_specialsGO", specials), ("_currencyStoreGO", store) })
				Set(m, f.Item1, f.Item2);
			Set(m, "_zoomController", zoom);
		}, mainMenu);
		map = Go("Map");
		Add<EventSelectController>(c =>
		{
			Set(c, "scrollView", Go("Nodes", c.gameObject).AddComponent<UIScrollView>());
			Set(c, "_difficultyPopup", Go("Difficulty", c.gameObject));
			Set(c, "_refillLifeBarsPopup", Go("Refill", c.gameObject));
		}, map);
		map.SetActive(false);
		loader = Go("Loading");
		// The loader targets only "game" and stays idle until the stage starts a fight.
		Add<MultiSceneLoader>(l => { l.scenes = new[] { "game" }; l.startEnabled = false; }, loader);
		FacebookMenu();

		GameObject bannerRoot = Go("Banner");
		banner = Add<EnergyBannerListener>(b =>
		{
			// The banner's seven screens and two character labels sit under bannerRoot, whose
			// active flag the stage test reads when a fight loads.
			foreach (string f in new[] { "_getMoreEnergyScreen", "_getFreeEnergyScreen", "_notEnoughDiamondsScreen", "_notEnoughCoinsScreen", "_getMoreToysScreen", "_getMoreUpgradesScreen", "backButtonGO" })
				Set(b, f, Go(f, bannerRoot));
			Set(b, "_characterName", Label<UILabelCharacterName>(bannerRoot));
			Set(b, "_characterTier", Label<UILabelCharacterTier>(bannerRoot));
		}, bannerRoot);

		// the stage: fighters, brief labels, the three panels and the bottom buttons
		spartan = StageFighter(Const.Champion.Spartan, Skin("Skin.Plain", 0, 0), Skin("Skin.Gold", 3000, 0), Skin("Skin.Ruby", 0, 9));
		viking = StageFighter(Const.Champion.Viking, Skin("Skin.Plain", 0, 0));
		Add<AvatarSwitcherStage>(s => s.startWithRandomPlayer = false);
		GameObject ctl = Go("Controllers", stage);
		brief = Go("Brief", stage);
		nameLabel = Label<UILabelCharacterName>(brief).GetComponent<UILabel>();
		descLabel = Label<UILabelCharacterShortDesc>(brief).GetComponent<UILabel>();
		weaponLabel = Label<UILabelCharacterWeapon>(brief).GetComponent<UILabel>();
		specialLabel = Label<UILabelCharacterSpecial>(brief).GetComponent<UILabel>();
		// The lock label sits in Lock inside Locked, beside the coin and diamond icons, and
		// UILocked's child is that Lock object.
		GameObject locked = Go("Locked", brief);
		lockLabel = Label<UILabelToyLocked>(Go("Lock", locked));
		lockLabel.inToyStore = false;
		lockLabel.iconCoinsGO = Go("Coins", locked);
		lockLabel.iconDiamondsGO = Go("Diamonds", locked);
		Set(locked.AddComponent<UILocked>(), "child", lockLabel.transform.parent.gameObject);
		GameObject fightButton = Go("FightButton", brief);
		fightButton.AddComponent<UIButton>();
		fightLabel = Label<UILabelFightButton>(fightButton).GetComponent<UILabel>();

		reskinPanel = Go("Reskin", stage);
		reskinView = Go("View", reskinPanel).AddComponent<UIScrollView>();
		// A soft-clipped 100 by 100 region gives the carousel the bounds that its spring limits
		// act on.
		reskinView.panel.clipping = UIDrawCall.Clipping.SoftClip;
		reskinView.panel.baseClipRegion = new Vector4(0f, 0f, 100f, 100f);
		reskinView.gameObject.AddComponent<NGUISpringPanelLimits>();
		reskinView.gameObject.AddComponent<AudioSource>();
		reskinView.gameObject.AddComponent<UIScrollViewSelected>();
		// The icon prefab stays inactive; ReskinIcons makes carousel buttons from it, which the
		// UICenterOnChild on the view centres.
		GameObject icon = Go("Icon", null, false);
		icon.AddComponent<UISprite>();
		icon.AddComponent<UICenterOnClick>();
		Go("Texture", icon).AddComponent<UITexture>();
		ReskinIcons icons = Add<ReskinIcons>(r => { Set(r, "btnPrefab", icon); r.gameObject.AddComponent<UICenterOnChild>(); }, reskinView.gameObject);
		Add<ReskinContainer>(r => { foreach (string f in new[] { "equipped", "equip", "buy" }) Set(r, f, Go(f, reskinPanel)); Set(r, "reskinCenterOnChild", icons.GetComponent<UICenterOnChild>()); }, reskinPanel);
		reskinPrice = Label<UILabelReskinCurrency>(reskinPanel).GetComponent<UILabel>();
		reskinName = Label<UILabelReskinName>(reskinPanel).GetComponent<UILabel>();
		Add<Painter>();

		upgradePanel = Go("Upgrade", stage);
		GameObject popup = Go("Popup", upgradePanel);
		popup.AddComponent<UIUpgradePopup>();
		upgradeDesc = Label<UILabelUpgradeDesc>(popup).GetComponent<UILabel>();
		GameObject buy = Go("Buy", popup);
		Go("Button", buy).AddComponent<UIButton>();
		upgradePrice = Label<UILabelUpgradeCurrency>(Go("Price", buy)).GetComponent<UILabel>();
		// The slider gets a thumb and a foreground sprite, and UISliderAvatarStat ties it to the
		// Attack stat.
		attackSlider = Add<UISlider>(s => { s.thumb = Go("Thumb", s.gameObject).transform; s.thumb.gameObject.AddComponent<UISprite>(); s.foregroundWidget = Go("Fg", s.gameObject).AddComponent<UISprite>(); }, popup);
		Set(attackSlider.gameObject.AddComponent<UISliderAvatarStat>(), "avatarStatType", Const.AvatarStatType.Attack);
		GameObject partButton = Go("HeadButton", upgradePanel);
		partButton.AddComponent<UISprite>();
		Label<UILabelUpgradeLevelNumber>(partButton);
		UpgradeButton ub = partButton.AddComponent<UpgradeButton>();
		ub.upgradePart = Const.UpgradePart.Helmet;
		ub.lvlSprite = new UISprite[0];
		Add<UpgradeController>(c => { c.UICamera = c.StageCamera = Camera.main; Set(c, "_upgradeButtons", new List<UpgradeButton> { ub }); Set(c, "_UIUpgradePopup", popup.GetComponent<UIUpgradePopup>()); Set(c, "tutorialArrows", new GameObject[0]); }, ctl);
		Add<UpgradeListener>(l => l.fxPartPrefab = l.fxBodyPrefab = l.fxFloorPrefab = Go("Fx", null, false), stage);
		// Two Spartan helmet levels, each worth +0.5 attack: level 1 costs 1000 coins and level 2
		// costs 2 diamonds. Traced in the upgrade test, PR goes 80, 90, 100 and attack reaches 30
		// after level 1.
		helmet1 = Add<UpgradeData>(u => { u.champion = Const.Champion.Spartan; u.upgradePart = Const.UpgradePart.Helmet; u.upgradeName = "Helmet"; u.levelId = 1; u.priceCoins = 1000; u.upgrades.Add(new Upgrade { statType = Const.AvatarStatType.Attack, amount = 0.5f }); });
		helmet2 = Add<UpgradeData>(u => { u.champion = Const.Champion.Spartan; u.upgradePart = Const.UpgradePart.Helmet; u.upgradeName = "Helmet"; u.levelId = 2; u.priceDiamonds = 2; u.upgrades.Add(new Upgrade { statType = Const.AvatarStatType.Attack, amount = 0.5f }); });

		GameObject grid = Go("Grid", stage);
		grid.AddComponent<UIGrid>();
		grid.AddComponent<UIScrollViewShifter>();
		// The Fight and Store buttons have the stage type and Back has the upgrade type; the stage
		// test reads the grid's x position to see the switch.
		stageButton = Go("Fight", grid);
		stageButton.AddComponent<UIBottomButton>().type = Const.BottomButtonType.Stage;
		Go("Store", grid).AddComponent<UIBottomButton>().type = Const.BottomButtonType.Stage;
		upgradeButton = Go("Back", grid);
		upgradeButton.AddComponent<UIBottomButton>().type = Const.BottomButtonType.Upgrade;
		// Gets the arrows, the brief, reskin and upgrade containers, and the grid it rearranges.
		Add<StageController>(c =>
		{
			foreach (string f in new[] { "nextArrowGO", "prevArrowGO", "tutorialArrowReskinGO" })
				Set(c, f, Go(f, stage));
			Set(c, "_characterBriefContainerGO", brief);
			Set(c, "_reskinContainerGO", reskinPanel);
			Set(c, "_upgradeContainerGO", upgradePanel);
			Set(c, "_scrollViewGrid", grid.GetComponent<UIGrid>());
		}, ctl);
		stageListener = Add<StageListener>(l =>
		{
			Set(l, "_UILabelCharacterNames", new[] { nameLabel.GetComponent<UILabelCharacterName>() });
			Set(l, "_UILabelCharacterShortDesc", descLabel.GetComponent<UILabelCharacterShortDesc>());
			Set(l, "_UILabelCharacterWeapon", weaponLabel.GetComponent<UILabelCharacterWeapon>());
			Set(l, "_UILabelCharacterSpecial", specialLabel.GetComponent<UILabelCharacterSpecial>());
			Set(l, "tutorialArrows", new GameObject[0]);
			Set(l, "uiLocked", locked.GetComponent<UILocked>());
		}, stage);

		// the fight, hidden beside the menus
		fight = Go("Fight", null, false);
		// The fight object starts hidden; activating it makes game.OnGame true, as the menu test
		// shows.
		Add<Game>(null, Go("Arena", fight));
		Add<HudListener>(h => { Set(h, "specialButtonsGO", Go("s1", h.gameObject)); Set(h, "specialButtonsGO_NonClickable", Go("s2", h.gameObject)); Set(h, "tutorialArrows", new GameObject[0]); }, Go("b", Go("a", fight)));
		// Lets every component added above start before a test acts.
		Engine.Run(0.2f);
	}


	/// <summary>
	/// The localized text for a key, so expectations follow the loaded language.
	/// </summary>
	static string Text(string key) { return LocalizationMgr.Instance.GetTextValue(key); }

	void Escape()
	{
		// The key-down and key-up each get their own step, so the press and the release fall in
		// separate frames.
		Engine.SetKey(KeyCode.Escape, true);
		Engine.Step(0.1f);
		Engine.SetKey(KeyCode.Escape, false);
		Engine.Step(0.1f);
	}

	[Fact]
	public void MainMenuScreensOpenFromTheStageAndEscapeClosesTheInnermostLayerFirst()
	{
		Build(3);
		// In round 3, OnNext on the main menu opens the stage.
		menu.SendMessage("OnNext");
		Assert.True(stage.activeSelf);
		Assert.False(mainMenu.activeSelf);

		// The store, settings and capsule each hide the stage, and one Escape brings it back.
		foreach (string open in new[] { "OnStore", "OnSettings", "OnCapsule" })
		{
			stageListener.SendMessage(open);
			Assert.False(stage.activeSelf);
			Escape();
			Assert.True(stage.activeSelf, open);
		}

		stageListener.SendMessage("OnUpgrade");
		// The currency store opens over the upgrade panel; successive Escapes unwind the store,
		// then the upgrade panel, then the stage, back to the main menu.
		banner.SendMessage("OnBuyCoins");
		Assert.True(store.activeSelf);
		Assert.False(stage.activeSelf);
		Escape();
		Assert.False(store.activeSelf);
		Assert.True(upgradePanel.activeSelf);
		Escape();
		Assert.False(upgradePanel.activeSelf);
		Assert.True(stage.activeSelf);
		Escape();
		Assert.False(stage.activeSelf);
		Assert.True(mainMenu.activeSelf);

		// a fight's results are up, with the banner; back leaves them for the stage
		game.SetEquippedSpecials(Const.Champion.Spartan, Const.SpecialType.Special03_Shield, true);
		mainMenu.SetActive(false);
		fight.SetActive(true);
		Assert.True(game.OnGame());
		Escape();
		Assert.False(fight.activeSelf);
		Assert.False(game.OnGame());
		Assert.True(stage.activeSelf);
		Assert.False(game.GetEquippedSpecials(Const.Champion.Spartan, Const.SpecialType.Special03_Shield));
	}

	[Fact]
	public void TheStageSwitchesToysWithTheirLabelsAndSendsEachToTheStoreOrTheFight()
	{
		Build(3);
		menu.SendMessage("OnNext");
		// One step lets the brief labels fill for the Spartan; the description is wrapped in
		// quotes.
		Engine.Step(0.1f);
		Assert.Equal(Const.ChampionNames[(int)Const.Champion.Spartan], nameLabel.text);
		Assert.Equal("\"" + Text("Desc.Spartan") + "\"", descLabel.text);
		Assert.Equal(Text("Button.Fight"), fightLabel.text);

		// The Viking is not owned, so its labels appear and the fight button reads Locked and is
		// disabled.
		stageListener.SendMessage("OnNextAvatar");
		Engine.Run(0.2f, 0.1f);
		Assert.Equal(viking, AvatarSwitcherStage.Instance.Player);
		Assert.Equal(Const.Champion.Viking, game.SelectedTBData.champion);
		Assert.Equal(Const.ChampionNames[(int)Const.Champion.Viking], nameLabel.text);
		Assert.Equal(Text("Weapon.Viking"), weaponLabel.text);
		Assert.Equal(Text("Special.Viking"), specialLabel.text);
		Assert.Equal(Text("Button.Locked"), fightLabel.text);
		Assert.False(fightLabel.transform.parent.GetComponent<UIButton>().isEnabled);

		// not owned: buy it now (coins, then a delivery), and fight goes to the toy store
		int coins = game.GetCurrency(Const.CurrencyType.Coins);
		// The 500 coins taken are the Viking's priceCoins from Build, and the lock label then
		// starts with the arrives-in text.
		stageListener.SendMessage("OnBuyMeNow");
		Assert.Equal(coins - 500, game.GetCurrency(Const.CurrencyType.Coins));
		Assert.StartsWith(Text("ToyStore.ArrivesIn"), lockLabel.GetComponent<UILabel>().text);
		stageListener.SendMessage("OnNext");
		Assert.True(toyStore.activeSelf);
		Assert.False(stage.activeSelf);
		Escape();
		Assert.True(stage.activeSelf);

		// the upgrade view swaps the bottom buttons; brief mode brings them back
		stageListener.SendMessage("OnPrevAvatar");
		stageListener.SendMessage("OnUpgrade");
		Assert.True(upgradePanel.activeSelf);
		Assert.False(brief.activeSelf);
		Assert.True(upgradeButton.activeSelf);
		Assert.False(stageButton.activeSelf);
		Assert.Equal(0f, stageButton.transform.parent.localPosition.x);
		Escape();
		Assert.True(stageButton.activeSelf);
		Assert.False(upgradeButton.activeSelf);
		Assert.Equal(-100f, stageButton.transform.parent.localPosition.x);

		// owned, round 3: a bar is paid and the fight loads
		Assert.Equal(spartan, AvatarSwitcherStage.Instance.Player);
		int bars = game.EnergyBarsCount;
		stageListener.SendMessage("OnNext");
		// The wait is EnergyRemoveBarWaitTime plus 0.2 s; after it, exactly one bar is gone and
		// the banner root is hidden.
		Engine.Run(Const.EnergyRemoveBarWaitTime + 0.2f);
		Assert.Equal(bars - 1, game.EnergyBarsCount);
		Assert.False(stage.activeSelf);
		Assert.False(banner.transform.parent.gameObject.activeSelf);
		Assert.Equal("game", Application.loadedLevelName);
	}

	[Fact]
	public void AfterAFightTheStageOffersAToyThenItsNextGoesThroughTheSpecialsToTheEventMap()
	{
		Build(6);
		// Round 6 with buy popups allowed and no cancellations yet, so opening the stage shows the
		// get-more-toys screen; after a cancel, re-enabling the stage does not show it again.
		Const.CanShowBuyPopups = true;
		Const.BuyPopupCancelCount = 0;
		menu.SendMessage("OnNext");
		Assert.True(banner.GetMoreToysScreen.activeSelf);
		banner.SendMessage("OnGetMoreToysCANCEL");
		stage.SetActive(false);
		stage.SetActive(true);
		Assert.False(banner.GetMoreToysScreen.activeSelf);

		// The first OnNext opens specials with the camera zoomed in; the second closes specials
		// and the stage and opens the event map.
		stageListener.SendMessage("OnNext");
		Assert.True(specials.activeSelf);
		Assert.True(ZoomController.Instance.IsZoomedIn());
		stageListener.SendMessage("OnNext");
		Assert.False(specials.activeSelf);
		Assert.False(stage.activeSelf);
		Assert.True(map.activeSelf);
	}

	[Fact]
	public void TheSkinCarouselPreviewsTheCentredSkinAndBuysItWithCoinsOrAsksForDiamonds()
	{
		Build(3);
		menu.SendMessage("OnNext");
		stageListener.SendMessage("OnReskin");
		// One second lets the carousel build: three skins give three active buttons, and the
		// fourth stays hidden.
		Engine.Run(1f);
		Assert.True(reskinPanel.activeSelf);
		GameObject[] buttons = ReskinIcons.Instance.Buttons;
		Assert.True(buttons[2].activeSelf);
		Assert.False(buttons[3].activeSelf);

		// Clicking the gold icon centres and previews it. StartsWith is used because
		// Renderer.materials returns instanced copies whose names can carry a suffix. Previewing
		// does not equip, so skin 0 stays equipped.
		Engine.Click(buttons[1]);
		Engine.Run(1f);
		Assert.Equal(buttons[1], UIScrollViewSelected.Instance.CenteredGO);
		Assert.StartsWith("Skin.Gold", spartan.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].name);
		Assert.Equal(game.GetFormattedNumber(3000), reskinPrice.text);
		Assert.Equal(Text("Skin.Gold"), reskinName.text);
		Assert.Equal(0, game.GetEquippedReskin(Const.Champion.Spartan));

		int coins = game.GetCurrency(Const.CurrencyType.Coins);
		// Buying the centred gold skin takes 3000 coins, equips it as index 1 and records it as
		// owned.
		stageListener.SendMessage("OnReskinBuy");
		Assert.Equal(coins - 3000, game.GetCurrency(Const.CurrencyType.Coins));
		Assert.Equal(1, game.GetEquippedReskin(Const.Champion.Spartan));
		Assert.True(game.IsReskinOwned(Const.Champion.Spartan, spartan.GetComponent<MaterialChanger>().reskins[1]));

		// dragged past the last skin, the panel springs back; the ruby skin costs more diamonds than there are
		reskinView.transform.localPosition = new Vector3(-900f, reskinView.transform.localPosition.y, 0f);
		// From x -900 the view settles at about -280, with the ruby icon centred.
		Engine.Run(2f);
		Assert.InRange(reskinView.transform.localPosition.x, -281f, -279f);
		Assert.Equal(buttons[2], UIScrollViewSelected.Instance.CenteredGO);
		// Nothing is charged and the ruby skin stays unowned; Escape closes only the diamonds
		// screen, so the reskin panel stays open.
		stageListener.SendMessage("OnReskinBuy");
		Assert.True(banner.NotEnoughDiamondsScreen.activeSelf);
		Assert.Equal((int)Const.InitialDiamonds, game.GetCurrency(Const.CurrencyType.Diamonds));
		Assert.False(game.IsReskinOwned(Const.Champion.Spartan, spartan.GetComponent<MaterialChanger>().reskins[2]));
		Escape();
		Assert.False(banner.NotEnoughDiamondsScreen.activeSelf);
		Assert.True(reskinPanel.activeSelf);

		// After Restart and a fresh Build, the gold skin is still equipped.
		Restart();
		Build(3);
		Assert.Equal(1, game.GetEquippedReskin(Const.Champion.Spartan));
	}

	[Fact]
	public void AnUpgradeBoughtWithCoinsIsFittedAtTheNextRefreshAndALaterLevelWaitsOrIsDeliveredNowForDiamonds()
	{
		Build(3);
		Assert.Contains(helmet2, game.UpgradesList);
		Assert.False(helmet1.gameObject.activeSelf);
		menu.SendMessage("OnNext");
		stageListener.SendMessage("OnUpgrade");
		// Selecting the head shows level 1's text and its 1000-coin price; the Spartan starts at
		// PR 80 with the attack slider at 0.15.
		UpgradeListener.Instance.SendMessage("OnSelectHead");
		Engine.Step(0.1f);
		Assert.Equal("[ffff00]" + Text("Upgrade.Level") + " 1 - " + Text("Upgrade.Part.Helmet") + "[-]\n" + Text("Stats.Attack") + " +10.0%", upgradeDesc.text);
		Assert.Equal(game.GetFormattedNumber(1000), upgradePrice.text);
		Assert.Equal(80, game.GetChampionPR(Const.Champion.Spartan));
		Assert.Equal(0.15f, attackSlider.value, 3);

		int coins = game.GetCurrency(Const.CurrencyType.Coins);
		// The coins are taken at once; 1.2 s later the helmet is at level 1, attack is 30 and PR
		// is 90, and the price shows level 2's 2 diamonds.
		UpgradeListener.Instance.SendMessage("OnBuyUpgrade");
		Assert.Equal(coins - 1000, game.GetCurrency(Const.CurrencyType.Coins));
		Engine.Run(1.2f);
		Assert.Equal(1, game.GetUpgradePartLvl(Const.Champion.Spartan, Const.UpgradePart.Helmet));
		Assert.Equal(30f, game.GetAvatarStat(Const.Champion.Spartan, Const.AvatarStatType.Attack));
		Assert.Equal(90, game.GetChampionPR(Const.Champion.Spartan));
		Assert.Equal(game.GetFormattedNumber(2), upgradePrice.text);

		// level 2 waits its delivery time; buying again delivers it now for a diamond
		UpgradeListener.Instance.SendMessage("OnBuyUpgrade");
		// The balance drops by 2 for level 2 itself, and the delivery price appears; the next
		// purchase takes one more diamond (InitialDiamonds - 3 in all) and fits level 2 at once,
		// giving PR 100.
		Engine.Run(1.2f);
		Assert.Equal((int)Const.InitialDiamonds - 2, game.GetCurrency(Const.CurrencyType.Diamonds));
		Assert.True(game.IsUpgradePartWaitingForDelivery(helmet2));
		Assert.StartsWith(Text("Upgrade.Lvl") + "2 " + Text("Upgrade.ArrivesIn") + "\n", upgradeDesc.text);
		Assert.Equal(game.GetFormattedNumber(Const.UPDeliveryDiamondsPrice), upgradePrice.text);
		UpgradeListener.Instance.SendMessage("OnBuyUpgrade");
		Assert.Equal((int)Const.InitialDiamonds - 3, game.GetCurrency(Const.CurrencyType.Diamonds));
		Assert.Equal(2, game.GetUpgradePartLvl(Const.Champion.Spartan, Const.UpgradePart.Helmet));
		Assert.Equal(100, game.GetChampionPR(Const.Champion.Spartan));
	}

	[Fact]
	public void TheCurrencyCounterStartsAtTheBalanceAndCountsToANewOne()
	{
		GlobalVars vars = Add<GlobalVars>();
		Engine.Run(0.1f);
		// The label starts at InitialCoins one step after it is added.
		UILabel label = Add<UILabelCurrency>(c => c.gameObject.AddComponent<UILabel>()).GetComponent<UILabel>();
		Engine.Step(0.1f);
		Assert.Equal(vars.GetFormattedNumber(Const.InitialCoins), label.text);
		// After a 300-coin debit, one 0.1 s step shows InitialCoins - 100, and within a second the
		// label reaches InitialCoins - 300.
		vars.DebitBalance(Const.CurrencyType.Coins, 300);
		Engine.Step(0.1f);
		Assert.Equal(vars.GetFormattedNumber(Const.InitialCoins - 100), label.text);
		Engine.Run(1f);
		Assert.Equal(vars.GetFormattedNumber(Const.InitialCoins - 300), label.text);
	}
}
