/*
 * Drives the special attack store, the toy store, My Toys, text boxes and tutorials through built
 * scenes and checks their effects on the game state held by GlobalVars. Each test boots the game
 * and builds the objects a screen's components read, often under an inactive parent so fields are
 * set before the components come alive. It then advances time with Engine.Step or Engine.Run and
 * sends clicks, taps, keys and messages. The static helpers at the end build the repeated pieces:
 * menu screens, stage fighters, info buttons, the special item prefab, HUD special buttons and the
 * fight tutorial chain. Balances are read just before a purchase and compared after, so the checks
 * hold whatever the boot leaves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests use GameTest's Boot, Add, Set, Child, Engine and Restart members throughout.
/// </summary>
public class StoreTests : GameTest
{
	/// <summary>
	/// Two Spartan specials, one priced in diamonds and one in coins, are listed, labelled,
	/// selected by tap, bought with each currency and then picked on the HUD.
	/// </summary>
	[Fact]
	public void SpecialsAreListedBoughtWithEitherCurrencyAndSelectedOnTheHud()
	{
		GlobalVars game = Boot();
		Add<TextBoxMgr>(t => t.tbInfoList = new List<TextBoxInfo>());
		Add<SpecialAttackListener>(l => Set(l, "_specialEquippedIcons", new List<UISpecialIconEquippedBase>()));
		// Special01 costs 2 diamonds and Special02 1200 coins, so each purchase should lower just
		// one balance.
		SpecialAttackInfo[] infos = {
			new SpecialAttackInfo { champion = Const.Champion.Spartan, specialType = Const.SpecialType.Special01, priceDiamonds = 2, titleKey = "SA_Title01", descKey = "" },
			new SpecialAttackInfo { champion = Const.Champion.Spartan, specialType = Const.SpecialType.Special02, priceCoins = 1200, titleKey = "SA_Title02", descKey = "" } };
		SpecialAttackFiller filler = Add<SpecialAttackFiller>(f => {
			Set(f, "_saInfos", infos);
			Set(f, "itemPrefab", SpecialItem());
			// Colors gets one slot per champion, sized by GlobalVars.NumChampions.
			f.Colors = new SpecialAttackColors[GlobalVars.NumChampions];
		});
		// One 0.1 s step lets the filler build DataList from _saInfos before it is read.
		Engine.Step(0.1f);
		// Index 1 is Special02; its item is expected to carry the prefab name followed by 01.
		UISpecialData item = filler.DataList[1];
		Assert.Equal("UISpecialItem01", item.name);
		// The 1200 coin price is expected with a thousands separator, as 1,200.
		Assert.Equal("1,200", item.GetComponentInChildren<UISpecialPrice>().Label.text);
		Assert.Equal("SA_Title02", item.GetComponentInChildren<UISpecialTitle>().Label.text);

		// a tap on the icon previews it on the stage fighter and marks it selected
		Stage(Const.Champion.Spartan);
		// Clicking the Bg child selects the item; after 0.5 s the tapped item's background is
		// yellow and the other stays white.
		Engine.Click(item.GetComponentInChildren<UISpecialBg>().gameObject);
		Engine.Run(0.5f);
		Assert.Equal(Color.yellow, item.GetComponentInChildren<UISpecialBg>().Texture.color);
		Assert.Equal(Color.white, filler.DataList[0].GetComponentInChildren<UISpecialBg>().Texture.color);

		// Both balances are read just before buying, so the checks below measure only these two
		// purchases.
		int coins = game.GetCurrency(Const.CurrencyType.Coins), diamonds = game.GetCurrency(Const.CurrencyType.Diamonds);
		// The coin special is bought first, then the diamond one; both must end equipped for
		// Spartan.
		Engine.Click(item.GetComponentInChildren<UISpecialButtonBuy>().gameObject);
		Engine.Click(filler.DataList[0].GetComponentInChildren<UISpecialButtonBuy>().gameObject);
		Assert.True(game.GetEquippedSpecials(Const.Champion.Spartan, Const.SpecialType.Special02));
		Assert.True(game.GetEquippedSpecials(Const.Champion.Spartan, Const.SpecialType.Special01));
		Assert.Equal(coins - 1200, game.GetCurrency(Const.CurrencyType.Coins));
		Assert.Equal(diamonds - 2, game.GetCurrency(Const.CurrencyType.Diamonds));

		// the HUD starts on the first equipped special; pressing the other button selects it
		GameObject container = new GameObject("SpecialButtons");
		// Keeping the container inactive while its buttons and listener are built lets activation
		// start them together with every field set.
		container.SetActive(false);
		HudSpecialButton[] buttons = { HudButton(container, Const.SpecialType.Special01), HudButton(container, Const.SpecialType.Special02) };
		HudSpecialButtonListener hud = Add<HudSpecialButtonListener>(h => h.specialBtnsContainerGO = container);
		container.SetActive(true);
		Assert.Equal(Const.SpecialType.Special01, hud.SelectedSpecial);
		buttons[1].SendMessage("OnPressedSpecialButton");
		Assert.Equal(Const.SpecialType.Special02, hud.SelectedSpecial);
		// Only the Selected widget under the chosen button stays enabled.
		Assert.True(buttons[1].GetComponentInChildren<UIWidget>().enabled);
		Assert.False(buttons[0].GetComponentInChildren<UIWidget>().enabled);
	}

	/// <summary>
	/// Three toy cards are scrolled and centered; the test checks the starting selection, a locked
	/// tier, a coin purchase that starts a delivery, a diamond payment that completes it, and the
	/// later route to the stage.
	/// </summary>
	[Fact]
	public void ToyStoreSellsTheCenteredToyOfAnOpenTierForCoinsDeliversItNowIntoMyToysThenGoesToTheStage()
	{
		GlobalVars game = Boot();
		ToyBoxData viking = game.GetTBDataByChampion(Const.Champion.Viking);
		// Viking costs 500 coins and takes 600 seconds, which the label check later reads as 10,
		// the delivery time in minutes.
		viking.priceCoins = 500;
		viking.deliveryTimeSecs = 600;
		Banner();
		Add<TextBoxMgr>(t => t.tbInfoList = new List<TextBoxInfo>());
		MainMenuListener menu = Menu();
		GameObject store = menu.ToyStoreGO;
		// Store, view and each card stay inactive until their components are attached, then are
		// activated innermost first.
		store.SetActive(false);
		GameObject view = Child(store, "ScrollView", typeof(UIPanel), typeof(UIScrollView), typeof(AudioSource));
		view.SetActive(false);
		GameObject table = Child(view, "Table", typeof(UICenterOnChild));
		Const.Champion[] champions = { Const.Champion.Aztec, Const.Champion.Viking, Const.Champion.Samurai };
		for (int i = 0; i < champions.Length; i++)
		{
			GameObject card = Child(table, "Card" + i, typeof(UISprite), typeof(UICenterOnClick));
			// Cards sit 300 units apart on x: Aztec at 0, Viking at 300, Samurai at 600.
			card.transform.localPosition = new Vector3(300 * i, 0, 0);
			card.SetActive(false);
			card.AddComponent<UIToyBox>().champion = champions[i];
			GameObject label = new GameObject("PriceLabel");
			label.SetActive(false);
			label.transform.SetParent(Child(Child(card, "Lock", typeof(UIToyLock)), "Bar").transform, false);
			label.AddComponent<UILabel>();
			UILabelToyLocked locked = label.AddComponent<UILabelToyLocked>();
			locked.iconCoinsGO = Child(card, "Coins");
			locked.iconDiamondsGO = Child(card, "Diamonds");
			label.SetActive(true);
			card.SetActive(true);
		}
		view.AddComponent<UIScrollViewSelected2>();
		// The controller's _scrollViewSelected field points at the view's UIScrollViewSelected2
		// before the store is activated.
		Add<ToyStoreController>(c => Set(c, "_scrollViewSelected", view.GetComponent<UIScrollViewSelected2>()), store);
		ToyStoreListener listener = Add<ToyStoreListener>(null, store);
		view.SetActive(true);
		store.SetActive(true);
		// No card has been clicked yet, so the Aztec selection after a second comes from the
		// store's own startup.
		Engine.Run(1f);
		Assert.Equal(Const.Champion.Aztec, game.SelectedTBData.champion);

		// a toy of a higher tier than the game's is not sold
		game.GetTBDataByChampion(Const.Champion.Samurai).tierToUnlock = Const.Tier + 1;
		// Clicking the third card centers Samurai; the 2 s run lets the scroll settle before
		// buying.
		Engine.Click(table.transform.GetChild(2).gameObject);
		Engine.Run(2f);
		int coins = game.GetCurrency(Const.CurrencyType.Coins), diamonds = game.GetCurrency(Const.CurrencyType.Diamonds);
		// Samurai stays selected but is neither bought nor waiting for delivery, since its tier is
		// one above Const.Tier.
		listener.SendMessage("OnBuyToy");
		Assert.Equal(Const.Champion.Samurai, game.SelectedTBData.champion);
		Assert.False(game.GetTBIsPurchased(Const.Champion.Samurai) || game.IsTBWaitingForDelivery(game.SelectedTBData));

		Engine.Click(table.transform.GetChild(1).gameObject);
		Engine.Run(2f);
		Assert.Same(viking, game.SelectedTBData);
		// The first buy of a toy not yet owned charges its 500 coins and starts the delivery
		// timer.
		listener.SendMessage("OnBuyToy");
		Assert.Equal(coins - 500, game.GetCurrency(Const.CurrencyType.Coins));
		Assert.True(game.IsTBWaitingForDelivery(viking));
		Assert.StartsWith(LocalizationMgr.Instance.GetTextValue("ToyStore.ArrivesIn") + " 10", table.transform.GetChild(1).GetComponentInChildren<UILabel>().text);

		// A buy while the toy is waiting charges deliveryPriceDiamonds, completes the purchase at
		// once and swaps the store for My Toys.
		listener.SendMessage("OnBuyToy");
		Assert.Equal(diamonds - viking.deliveryPriceDiamonds, game.GetCurrency(Const.CurrencyType.Diamonds));
		Assert.True(game.GetTBIsPurchased(Const.Champion.Viking));
		Assert.False(store.activeSelf);
		Assert.True(menu.MyToysGO.activeSelf);

		// an owned toy whose My Toys tutorial has been seen goes on to the stage
		game.SetHasShownMyToysTutorial(Const.Champion.Viking, true);
		menu.MyToysGO.SetActive(false);
		store.SetActive(true);
		// Buying an owned toy again leaves diamonds at the level after the delivery charge.
		listener.SendMessage("OnBuyToy");
		Assert.False(store.activeSelf);
		Assert.True(menu.StageGO.activeSelf);
		Assert.Equal(diamonds - viking.deliveryPriceDiamonds, game.GetCurrency(Const.CurrencyType.Diamonds));
	}

	/// <summary>
	/// My Toys shows its tutorial on first entry, blocks info selection and Escape until it ends,
	/// then opens the info panel and sends a chosen toy to the stage.
	/// </summary>
	[Fact]
	public void MyToysRunsTheTutorialOnceThenShowsAToysInfoAndSelectsItForTheStage()
	{
		GlobalVars game = Boot();
		game.RoundId = 3;
		game.GetTBDataByChampion(Const.Champion.Viking).priceCoins = 500;
		MainMenuListener menu = Menu();
		Banner();
		// Stage fighters exist for Aztec and Viking, so the final check can find the Viking
		// avatar.
		Stage(Const.Champion.Aztec, Const.Champion.Viking);
		GameObject screen = menu.MyToysGO;
		MyToysInfo[] infos = { InfoButton(Const.Champion.Aztec), InfoButton(Const.Champion.Viking) };
		GameObject panel = Child(screen, "InfoPanel");
		MyToysInfoPanel panelInfo = Add<MyToysInfoPanel>(p => {
			p.bgSprite = panel.AddComponent<UISprite>();
			p.remainingCoinsGO = Child(panel, "Coins");
			p.remainingDiamondsGO = Child(panel, "Diamonds");
		}, panel);
		panel.SetActive(false);
		GameObject bottomBar = Child(screen, "BottomBar");
		// One button per champion, each named with the enum name of index i cast to
		// Const.Champion.
		UIButtonMyToys[] toyButtons = new UIButtonMyToys[GlobalVars.NumChampions];
		for (int i = 0; i < toyButtons.Length; i++)
		{
			GameObject rays = Child(screen, "Rays" + i);
			toyButtons[i] = Add<UIButtonMyToys>(b => { b.gameObject.AddComponent<UISprite>(); b.raysGO = rays; }, screen);
			toyButtons[i].name = ((Const.Champion)i).ToString();
		}
		Add<MyToysController>(c => {
			Set(c, "infoButtonsList", new List<MyToysInfo>(infos));
			Set(c, "infoPanelGO", panel);
			Set(c, "bottomBarGO", bottomBar);
			c.toyButtonsGOs = toyButtons;
			c.hasBeenAddedLabelGO = Child(screen, "HasBeenAdded");
		}, screen);
		MyToysListener listener = Add<MyToysListener>(null, screen);
		MyToysTutorial tutorial = Add<MyToysTutorial>(t => t.labelGOs = new[] { Child(screen, "Label0"), Child(screen, "Label1") }, screen);

		// Activating the screen starts the tutorial: its first label shows and the bottom bar is
		// hidden.
		screen.SetActive(true);
		Engine.Step(0.1f);
		Assert.True(tutorial.IsShowingTutorial);
		Assert.True(tutorial.labelGOs[0].activeSelf);
		Assert.False(bottomBar.activeSelf);
		// Selecting an info while the tutorial runs leaves the panel closed.
		listener.SendMessage("OnToyInfoSelect", infos[1]);
		Assert.False(panel.activeSelf);
		// Escape, with the Facebook popups and the currency store closed, does nothing during the tutorial
		FacebookMenu().gameObject.SetActive(false);
		GameObject shop = Child(null, "CurrencyStore");
		Child(shop, "Packs", typeof(CurrencyStoreController));
		shop.SetActive(false);
		// _currencyStoreGO and _settingsGO both point at the same inactive shop object, so both
		// read as closed when Escape is checked.
		Set(menu, "_currencyStoreGO", shop);
		Set(menu, "_settingsGO", shop);
		// Escape is held for one 0.1 s step and released; the screen staying active shows it was
		// ignored.
		Engine.SetKey(KeyCode.Escape, true);
		Engine.Step(0.1f);
		Engine.SetKey(KeyCode.Escape, false);
		Assert.True(screen.activeSelf);
		// After 4.5 more seconds the tutorial has ended, shows the bottom bar and is recorded as
		// shown under Aztec.
		Engine.Run(4.5f);
		Assert.False(tutorial.IsShowingTutorial);
		Assert.True(bottomBar.activeSelf);
		Assert.True(game.GetHasShownMyToysTutorial(Const.Champion.Aztec));

		// Viking is priced in coins, so the panel shows the coins block, and the chosen info is
		// tinted yellow while the other stays white.
		listener.SendMessage("OnToyInfoSelect", infos[1]);
		Assert.True(panel.activeSelf);
		Assert.True(panelInfo.remainingCoinsGO.activeSelf);
		Assert.Equal(Color.yellow, infos[1].GetComponentInChildren<UISprite>().color);
		Assert.Equal(Color.white, infos[0].GetComponentInChildren<UISprite>().color);

		// Picking the Viking toy button selects it, hides My Toys, opens the stage and switches
		// the stage avatar to Viking.
		listener.SendMessage("OnToySelect", toyButtons[(int)Const.Champion.Viking].gameObject);
		Assert.Equal(Const.Champion.Viking, game.SelectedTBData.champion);
		Assert.False(screen.activeSelf);
		Assert.True(menu.StageGO.activeSelf);
		Assert.Equal(Const.Champion.Viking, AvatarSwitcherStage.Instance.Player.champion);
	}

	/// <summary>
	/// A fading level-up box that pauses on popups, with a 2 s fade time, and a plain PR box that
	/// only goes when destroyed.
	/// </summary>
	[Fact]
	public void TextBoxesShowOncePerTypeAndAFadingOneFadesOutAfterItsTimeHeldWhileAPopupIsUp()
	{
		GlobalVars game = Boot();
		EnergyBannerListener banner = Banner();
		GameObject prefab = new GameObject("TextBox");
		Child(prefab, "Label", typeof(UILabel));
		TextBoxMgr mgr = Add<TextBoxMgr>(t => {
			t.fadeOutTime = 2f;
			t.tbInfoList = new List<TextBoxInfo> {
				new TextBoxInfo { type = Const.TextBoxType.LevelUp_ForDiamonds, fadeOut = true, pauseOnPopups = true, txtBoxPrefab = prefab, textKey = "TextBox.LevelUp" },
				new TextBoxInfo { type = Const.TextBoxType.PR_Explanation, txtBoxPrefab = prefab, textKey = "TextBox.PR" } };
		});
		// Two PR clicks give one text box, since that type is shown once and its shown flag is
		// saved.
		banner.SendMessage("OnClickedPR");
		banner.SendMessage("OnClickedPR");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<TextBoxData>());
		Assert.True(game.GetShownTextBox(Const.TextBoxType.PR_Explanation));

		banner.SendMessage("OnClickedLevel");
		// The level-up box is found through its TimedDestroy component, and its label shows the
		// raw text key.
		UILabel label = UnityEngine.Object.FindObjectOfType<TimedDestroy>().GetComponentInChildren<UILabel>();
		Assert.Equal("TextBox.LevelUp", label.text);
		// With the not-enough-coins popup up, 3 s pass without the 2 s fade ending; after it
		// closes the box is still there at 1 s and gone at 2.1 s, so only unpaused time counts.
		banner.NotEnoughCoinsScreen.SetActive(true);
		Engine.Run(3f);
		Assert.True(mgr.IsShowing(Const.TextBoxType.LevelUp_ForDiamonds));
		banner.NotEnoughCoinsScreen.SetActive(false);
		Engine.Run(1f);
		Assert.True(mgr.IsShowing(Const.TextBoxType.LevelUp_ForDiamonds));
		Engine.Run(1.1f);
		Assert.False(mgr.IsShowing(Const.TextBoxType.LevelUp_ForDiamonds));

		// One step lets the explicit destruction take effect before IsShowing is checked.
		mgr.DestroyTextBox(Const.TextBoxType.PR_Explanation);
		Engine.Step(0.1f);
		Assert.False(mgr.IsShowing(Const.TextBoxType.PR_Explanation));
	}

	/// <summary>
	/// With singleInstance set, a second ShowTextBox leaves one TextBoxData after a step, and that
	/// box still counts as showing.
	/// </summary>
	[Fact]
	public void ASingleInstanceTextBoxShownAgainReplacesTheOldOne()
	{
		Boot();
		GameObject prefab = new GameObject("TextBox");
		Child(prefab, "Label", typeof(UILabel));
		TextBoxMgr mgr = Add<TextBoxMgr>(t => t.tbInfoList = new List<TextBoxInfo> {
			new TextBoxInfo { type = Const.TextBoxType.PR_Explanation, singleInstance = true, txtBoxPrefab = prefab, textKey = "TextBox.PR" } });
		mgr.ShowTextBox(Const.TextBoxType.PR_Explanation);
		mgr.ShowTextBox(Const.TextBoxType.PR_Explanation);
		Engine.Step(0.1f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<TextBoxData>());
		Assert.True(mgr.IsShowing(Const.TextBoxType.PR_Explanation));
	}

	/// <summary>
	/// Box 0 is dismissed and box 1 shown; after a restart the chain skips both and starts at box
	/// 2.
	/// </summary>
	[Fact]
	public void TheFightTutorialChainMovesOnWithATapAndAfterARestartStartsAtTheFirstUnseenBox()
	{
		Boot();
		TutorialBox[] boxes = TutorialChain();
		Assert.True(boxes[0].IsShowing);
		Tap();
		Assert.False(boxes[0].IsShowing);
		Assert.True(boxes[1].IsShowing);
		Assert.True(TutorialBoxMgr.Instance.IsShowingTutorial());

		// Restart followed by Boot acts as a new session that keeps the seen flags.
		Restart();
		Boot();
		boxes = TutorialChain();
		Assert.False(boxes[1].IsShowing);
		Assert.True(boxes[2].IsShowing);
	}

	/// <summary>
	/// A Late timing feedback pauses time behind a popup until OK; the timing bar and radar gesture
	/// tutorials are then dismissed by one tap and stay recorded after a restart.
	/// </summary>
	[Fact]
	public void ALateTapPopupStopsTimeUntilOkAndTheMechanicAndGestureTutorialsAreDismissedByATapAndSaved()
	{
		GlobalVars game = Boot();
		GameObject hudRoot = new GameObject("HudRoot");
		Add<HudListener>(h => {
			Set(h, "tutorialArrows", new GameObject[0]);
			Set(h, "pauseButton", new GameObject("Pause").AddComponent<UIButton>());
			Set(h, "specialButtonsGO", new GameObject("Specials"));
			Set(h, "specialButtonsGO_NonClickable", new GameObject("SpecialsOff"));
		}, Child(hudRoot, "Buttons"));
		// One popup object per TutorialPopupType value, indexed by the enum's int value.
		GameObject[] popups = new GameObject[Enum.GetValues(typeof(Const.TutorialPopupType)).Length];
		for (int i = 0; i < popups.Length; i++)
			popups[i] = new GameObject("Popup" + i);
		UITutorialPopupMgr popupMgr = Add<UITutorialPopupMgr>(p => p.popupGO = popups);
		// Late feedback shows the TooLate popup and sets Time.timeScale to 0; OnOK sets it back to
		// 1 and hides the popup manager.
		ButtonFeedbackMgr.Instance.ShowFeedback(Const.TimingState.Late);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(popups[(int)Const.TutorialPopupType.TooLate].activeSelf);
		popupMgr.SendMessage("OnOK");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(popupMgr.gameObject.activeSelf);

		TimingMechanicTutorial timing = Add<TimingMechanicTutorial>(t => t.timingMechanicType = Const.TimingMechanicType.TimingBar);
		GestureTutorial gesture = Add<GestureTutorial>(g => g.gestureType = Const.GestureType.Radar);
		// Each tutorial is shown only when its saved flag is unset; the timing check confirms it
		// is up.
		timing.ShowTutorial(!game.GetHasShownTimingMechanicsTutorial(Const.TimingMechanicType.TimingBar));
		gesture.ShowTutorial(!game.GetHasShownGestureTutorial(Const.GestureType.Radar));
		Assert.True(timing.gameObject.activeSelf);
		// One tap dismisses both tutorials; after Restart and Boot both flags read true, so they
		// were saved.
		Tap();
		Assert.False(timing.gameObject.activeSelf);
		Assert.False(gesture.IsShowingTutorial());
		Restart();
		game = Boot();
		Assert.True(game.GetHasShownTimingMechanicsTutorial(Const.TimingMechanicType.TimingBar));
		Assert.True(game.GetHasShownGestureTutorial(Const.GestureType.Radar));
	}

	// ---- helpers: the scene objects as the prefabs hold them

	static MainMenuListener Menu()
	{
		// Four inactive screens are wired into MainMenuListener's private fields in the order
		// stage, toy store, My Toys, capsule.
		GameObject root = new GameObject("MainMenu");
		GameObject[] screens = { new GameObject("Stage"), new GameObject("ToyStore"), new GameObject("MyToys"), new GameObject("Capsule") };
		foreach (GameObject screen in screens)
			screen.SetActive(false);
		return Add<MainMenuListener>(m => {
			Set(m, "_stageGO", screens[0]);
			Set(m, "_toyStoreGO", screens[1]);
			Set(m, "_myToysGO", screens[2]);
			Set(m, "_capsuleGO", screens[3]);
		}, root);
	}

	// the stage's fighters, one per champion, as AvatarSwitcherStage finds them by tag
	static AvatarSwitcherStage Stage(params Const.Champion[] champions)
	{
		// Each fighter gets the Player tag plus Animator, FighterHashIDs, AvatarBounds and a
		// Fighter set to its champion; startWithRandomPlayer is set false as the stage component
		// is added.
		foreach (Const.Champion champion in champions)
		{
			GameObject go = new GameObject(champion.ToString());
			go.tag = "Player";
			go.AddComponent<Animator>();
			go.AddComponent<FighterHashIDs>();
			go.AddComponent<AvatarBounds>();
			go.AddComponent<Fighter>().champion = champion;
		}
		return Add<AvatarSwitcherStage>(s => s.startWithRandomPlayer = false);
	}

	static MyToysInfo InfoButton(Const.Champion champion)
	{
		// The Icon sprite child is where the tests read the selection tint.
		GameObject go = new GameObject("Info" + champion);
		Child(go, "Icon", typeof(UISprite));
		MyToysInfo info = go.AddComponent<MyToysInfo>();
		info.champion = champion;
		return info;
	}

	static void Tap()
	{
		// Fire1 is held for one 0.1 s step and released for another, so press and release land on
		// separate frames.
		Engine.SetButton("Fire1", true);
		Engine.Step(0.1f);
		Engine.SetButton("Fire1", false);
		Engine.Step(0.1f);
	}

	// the fight HUD's tutorial boxes in the chain's order, shown as the HUD comes up
	static TutorialBox[] TutorialChain()
	{
		// The nine tutorial types in chain order; box i in the returned array carries chain[i].
		Const.TutorialType[] chain = { Const.TutorialType.IntroTimer, Const.TutorialType.IntroLife, Const.TutorialType.IntroPie,
			Const.TutorialType.IntroPerfectMoves, Const.TutorialType.IntroPickups, Const.TutorialType.IntroSwitcher,
			Const.TutorialType.IntroSpecialsAttacks, Const.TutorialType.IntroSpecialsAttacks_AutoEquipped, Const.TutorialType.RapidTap };
		GameObject hud = new GameObject("Hud");
		// The HUD stays inactive while boxes and manager are added, so activation starts them with
		// types and list set; the array is copied from the manager's list.
		hud.SetActive(false);
		List<TutorialBox> boxes = new List<TutorialBox>();
		foreach (Const.TutorialType type in chain)
			boxes.Add(Add<TutorialBox>(b => Set(b, "_type", type), hud));
		Add<TutorialBoxMgr>(m => Set(m, "tutorials", boxes), hud);
		hud.SetActive(true);
		return boxes.ToArray();
	}


	static GameObject SpecialItem()
	{
		// Title and Desc come from Localized, Bg sits under Frame and Buy under Buttons, the
		// children the store test reads through the filler's items.
		GameObject item = new GameObject("UISpecialItem");
		Child(item, "Base", typeof(UITexture), typeof(UISpecialIconBase));
		Child(item, "Icon", typeof(UITexture), typeof(UISpecialIconSpecific));
		Localized(item, "Title", typeof(UISpecialTitle));
		Localized(item, "Desc", typeof(UISpecialDesc));
		Child(item, "Price", typeof(UILabel), typeof(UISpecialPrice));
		Child(Child(item, "Frame"), "Bg", typeof(UITexture), typeof(UISpecialBg));
		Child(Child(item, "Buttons"), "Buy", typeof(UISpecialButtonBuy));
		return item;
	}

	static void Localized(GameObject parent, string name, Type marker)
	{
		// Inactive while the label, a UILabelLocalized with an empty Key and the marker component
		// are added, then activated.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.SetParent(parent.transform, false);
		go.AddComponent<UILabel>();
		go.AddComponent<UILabelLocalized>().Key = "";
		go.AddComponent(marker);
		go.SetActive(true);
	}

	static HudSpecialButton HudButton(GameObject container, Const.SpecialType type)
	{
		// A Selected child with a UIWidget and a UISpecialIconSelected of this type, whose enabled
		// state the first test reads, plus an Equipped child with UISpecialIconEquippedBase of the
		// same type.
		GameObject button = Child(container, "Special" + type);
		GameObject selected = new GameObject("Selected");
		selected.SetActive(false);
		selected.transform.SetParent(button.transform, false);
		selected.AddComponent<UIWidget>();
		Set(selected.AddComponent<UISpecialIconSelected>(), "specialType", type);
		selected.SetActive(true);
		Set(Child(button, "Equipped").AddComponent<UISpecialIconEquippedBase>(), "specialType", type);
		// HudSpecialButton is added last, after both children exist.
		return button.AddComponent<HudSpecialButton>();
	}
}
