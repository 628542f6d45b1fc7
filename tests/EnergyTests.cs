using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using NativeToolbox;
using Xunit;

/// <summary>Energy, capsule machine, event map and dialogs.</summary>
public class EnergyTests : GameTest
{
	/// <summary>
	/// Boot fills all five fields, and a Boot after Restart replaces them, so asserts after a
	/// restart read the new instances.
	/// </summary>
	GlobalVars game;
	EnergyBannerListener banner;
	TextBoxMgr textBoxes;
	UILabel waitLabel, refillLabel;

	/// <summary>
	/// Expected strings come from the same localization lookup the UI uses, so the asserts check
	/// which keys are shown and how they are joined, not the translated words.
	/// </summary>
	static string Text(string key) { return LocalizationMgr.Instance.GetTextValue(key); }

	// the boot objects, then the menu's energy banner (bars, wait timer, refill button) and text boxes
	new void Boot()
	{
		// Both toy records go into TBDataList before GlobalVars starts; only the first is given a
		// champion, and the second keeps its field's default.
		ToyBoxData toy = new GameObject("toy").AddComponent<ToyBoxData>(), samurai = new GameObject("toy").AddComponent<ToyBoxData>();
		toy.champion = Const.DefaultChampion;
		game = Add<GlobalVars>(g => g.TBDataList.AddRange(new[] { toy, samurai }));
		// Twenty rounds, each given one opponent by Array.Fill, while every opponent type stays at
		// the enum's default.
		Add<OpponentLadder>(l => { l.opponentsList = new Const.OpponentType[20]; l.numOpponentsList = new int[20]; Array.Fill(l.numOpponentsList, 1); });
		Add<LocalizationMgr>();
		// Both lists start empty; Layout later appends its dialog components to
		// dialogComponentList.
		Add<DialogController>(d => { d.dialogComponentList = new List<DialogComponent>(); Set(d, "dialogsList", new List<DialogData>()); });
		GameObject box = new GameObject("text box prefab");
		// Every text box type shares this prefab, which only needs a child UILabel, and uses its
		// own enum name as its text key.
		Child(box, "text", typeof(UILabel));
		textBoxes = Add<TextBoxMgr>(m => m.tbInfoList = new List<TextBoxInfo>());
		foreach (Const.TextBoxType type in Enum.GetValues(typeof(Const.TextBoxType)))
			textBoxes.tbInfoList.Add(new TextBoxInfo { type = type, textKey = type.ToString(), txtBoxPrefab = box });
		banner = Add<EnergyBannerListener>(b =>
		{
			// Each listed banner field gets its own child object, assigned by field name.
			foreach (string f in new[] { "_getMoreEnergyScreen", "_getFreeEnergyScreen", "_notEnoughDiamondsScreen", "_notEnoughCoinsScreen", "_getMoreToysScreen", "_getMoreUpgradesScreen", "backButtonGO" })
				Set(b, f, Child(b.gameObject, f));
			// The buy-energy screen starts hidden, so a test can tell when a play without energy
			// opens it.
			b.GetMoreEnergyScreen.SetActive(false);
			GameObject button = Child(b.GetMoreEnergyScreen, "refill", typeof(UIButton));
			// The refill label also carries FillEnergyPayedLabel and sits under the UIButton, so
			// the full-battery check reaches the button's isEnabled through the label's parent;
			// the diamond icon is a sibling of the label.
			refillLabel = Child(button, "label", typeof(UILabel), typeof(FillEnergyPayedLabel)).GetComponent<UILabel>();
			refillLabel.GetComponent<FillEnergyPayedLabel>().currencyIcon = Child(button, "diamond");
			// The tests read this one label both for the countdown to the next bar and for the
			// go-fight text.
			waitLabel = Child(b.gameObject, "wait", typeof(UILabel), typeof(WaitTimerLabel)).GetComponent<UILabel>();
		}, new GameObject("energy banner"));
		// The bars controller goes on the banner's parent, the same object the first test finds
		// hidden after a fight loads and shows again on return.
		Add<EnergyBarsController>(c =>
		{
			c.barSmall = Child(c.gameObject, "small");
			// Six bar animations with ids 0 to 5, one for each bar of the battery that the tests
			// fill to 6.
			for (int i = 0; i < 6; i++)
				Child(c.barSmall, "bar", typeof(Animator), typeof(UISprite), typeof(EnergyBarAnimation)).GetComponent<EnergyBarAnimation>().id = i;
			c.barBig = new GameObject("big");
			c.LastBarsGradient = new[] { Color.red, Color.yellow };
			Set(c, "_minusOneLabel", Child(c.gameObject, "label", typeof(Animator), typeof(UILabel), typeof(EnergyLabelAnimation)).GetComponent<EnergyLabelAnimation>());
		}, banner.transform.parent.gameObject);
		// A 0.2-second run lets every added component start before the test goes on.
		Engine.Run(0.2f);
	}

	// the event map screen: nodes in a scroll view, the selected-event labels, two popups, the listener
	EventSelectListener EventMap(int nodes)
	{
		// Nodes are laid 300 units apart in a soft-clipped scroll view whose clip region is 400
		// wide and centered on 0, so only part of a row of nodes fits at once.
		GameObject map = new GameObject("event select");
		// The only scene here is "game", which the fight asserts read back from
		// Application.loadedLevelName after a play.
		Add<MultiSceneLoader>(m => { m.scenes = new[] { "game" }; m.startEnabled = false; }, new GameObject("loading"));
		Add<LevelMgr>(l => l.levelTypes = new Const.LevelType[0]);
		Add<EventSelectController>(c =>
		{
			GameObject view = Child(c.gameObject, "view", typeof(UIPanel), typeof(UIScrollView));
			view.GetComponent<UIPanel>().clipping = UIDrawCall.Clipping.SoftClip;
			view.GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 400f, 300f);
			// Node i sits at local x 300·i; for example, node 1 at 300 needs the view at x -300 to
			// reach the clip center, the target the map test expects.
			for (int i = 0; i < nodes; i++)
			{
				GameObject node = Child(view, "node", typeof(UISprite), typeof(UICenterOnClickRestricted));
				node.transform.localPosition = new Vector3(300f * i, 0f, 0f);
				// The node stays inactive while its parts are added and is activated last, so its
				// components enable with the number label and star fields already set.
				node.SetActive(false);
				EventSelectNode n = node.AddComponent<EventSelectNode>();
				// Map node ids start after the tutorial nodes, so nodes[0] stands for round
				// TutorialNodesCount.
				n.nodeId = Const.TutorialNodesCount + i;
				Child(node, "number", typeof(UILabel));
				Set(n, "starsSprite", Child(node, "stars", typeof(UISprite)).GetComponent<UISprite>());
				Set(n, "starsSpriteNames", new[] { "0", "1", "2", "3" });
				node.SetActive(true);
			}
			Set(c, "scrollView", view.GetComponent<UIScrollView>());
			Set(c, "_difficultyPopup", Child(c.gameObject, "difficulty popup"));
			Set(c, "_refillLifeBarsPopup", Child(c.gameObject, "refill popup"));
			// Each selected-event label lives on a child named after its type and is stored in the
			// controller field named "_" plus that type name.
			foreach (Type t in new[] { typeof(UILabelSelectedEventDifficulty), typeof(UILabelSelectedEventEnergyCost), typeof(UILabelSelectedEventReward), typeof(UILabelSelectedGameMode), typeof(UILabelSelectedEventDesc) })
				Set(c, "_" + t.Name, Child(c.gameObject, t.Name, typeof(UILabel), t).GetComponent(t));
		}, map);
		return Add<EventSelectListener>(null, map);
	}


	[Fact]
	public void FightsFromRoundTwoSpendBarsThatComeBackAfterTheWaitOrForDiamonds()
	{
		Boot();
		EventSelectListener map = EventMap(1);
		// Round TutorialNodesCount is the first map node; with a full battery the wait label shows
		// the go-fight text.
		game.RoundId = Const.TutorialNodesCount;
		Engine.Run(1.1f);
		Assert.Equal(Text("Button.GoFight"), waitLabel.text);
		// Taking 5 of the 6 bars leaves one, which the play below spends, emptying the battery.
		game.RemoveBars(5);

		map.OnPlay();
		Engine.Run(1f);
		// The play spends the last bar, hides the menu that holds the banner and loads the game
		// scene.
		Assert.Equal(0, game.EnergyBarsCount);
		Assert.False(banner.transform.parent.gameObject.activeSelf);
		Assert.Equal("game", Application.loadedLevelName);

		// back in the menu: the battery is empty, the timer counts down, a play asks for energy
		banner.transform.parent.gameObject.SetActive(true);
		map.transform.parent.gameObject.SetActive(true);
		// Backdating the last use by 130.5 seconds leaves 420 − 130.5 = 289.5 of the 420-second
		// wait (the 7 min 0 sec shown at the end), which the label reads as 4 min 50 sec.
		game.EnergyUsedTime = game.CurrentTime.AddSeconds(-130.5);
		Engine.Run(1.1f);
		Assert.True(textBoxes.IsShowing(Const.TextBoxType.BatteryIsEmpty));
		Assert.Equal(Text("Button.Wait") + ": 4 " + Text("Button.Min") + " 50 " + Text("Button.Sec"), waitLabel.text);
		// With no bars, a play opens the buy-energy screen instead of a fight, offering a refill
		// for 1.
		map.OnPlay();
		Engine.Step(0.1f);
		Assert.True(banner.GetMoreEnergyScreen.activeSelf);
		Assert.Equal(Text("Button.Refill") + " 1", refillLabel.text);

		// 421 seconds is one 420-second wait plus a second, so exactly one bar is back and the
		// empty-battery box closes.
		game.EnergyUsedTime = game.CurrentTime.AddSeconds(-421);
		Engine.Run(1.1f);
		Assert.Equal(1, game.EnergyBarsCount);
		Assert.False(textBoxes.IsShowing(Const.TextBoxType.BatteryIsEmpty));

		// two more waits pass while the app is closed
		game.EnergyUsedTime = game.CurrentTime.AddSeconds(-841);
		// The 841 seconds set above are two waits and a second, passed while closed; the fresh
		// Boot counts 1 + 2 = 3 bars from the stored time.
		Restart();
		Boot();
		Engine.Run(1.1f);
		Assert.Equal(3, game.EnergyBarsCount);

		int diamonds = game.GetCurrency(Const.CurrencyType.Diamonds);
		// The wait is partly done when the refill is bought; the refill still fills the battery to
		// 6 and takes one diamond.
		game.EnergyUsedTime = game.CurrentTime.AddSeconds(-300.5);
		banner.OnFillEnergy();
		Assert.Equal(6, game.EnergyBarsCount);
		Assert.Equal(diamonds - 1, game.GetCurrency(Const.CurrencyType.Diamonds));
		// The screen is opened by hand here only to read its label in the full state.
		banner.GetMoreEnergyScreen.SetActive(true);
		Engine.Run(1.1f);
		Assert.Equal(Text("Button.BatteryIsFull"), refillLabel.text);
		Assert.False(refillLabel.transform.parent.GetComponent<UIButton>().isEnabled);
		Assert.Equal(Text("Button.GoFight"), waitLabel.text);
		// a full battery idles the timer: the next bar taken waits a whole period
		game.RemoveBars(1);
		// The 300.5 seconds backdated earlier do not carry over: 7 min 0 sec is 420 seconds, a
		// full period counted from the removal.
		Engine.Run(1.1f);
		Assert.Equal(Text("Button.Wait") + ": 7 " + Text("Button.Min") + " 0 " + Text("Button.Sec"), waitLabel.text);
	}

	/// <summary>
	/// Finds the first T below the screen and returns the UILabel on that same object; it is used
	/// for the selected-event labels that EventMap builds.
	/// </summary>
	static UILabel Label<T>(Component screen) where T : Component { return screen.GetComponentInChildren<T>().GetComponent<UILabel>(); }

	[Fact]
	public void AMapNodeSelectsTheRoundAndPlayGoesThroughTheExtremePopupToTheFight()
	{
		Boot();
		EventSelectListener map = EventMap(3);
		// Round TutorialNodesCount + 1 is map node 1 at x 300, which the map centers on at start;
		// node 2 lies beyond the reached round.
		game.RoundId = Const.TutorialNodesCount + 1;
		Engine.Run(0.1f);
		List<EventSelectNode> nodes = EventSelectController.Instance.NodeList;
		Transform view = nodes[0].transform.parent;
		// the clipped map brings the current node to the middle, the first node only as far as the map's edge
		Assert.Equal(-300f, view.GetComponent<SpringPanel>().target.x);
		Engine.Click(nodes[2].gameObject);
		Engine.Click(nodes[0].gameObject);
		Engine.Run(1f);
		// Centering node 0 would need x 0; the allowed range of a unit either side of -150 covers
		// where the scroll has settled after one second.
		Assert.InRange(view.localPosition.x, -151f, -149f);
		Assert.Equal(Const.TutorialNodesCount, (int)game.RoundId);
		// The first map node shows its number as 01, while node 2, past the reached round, shows
		// no number.
		Assert.Equal("01", nodes[0].GetComponentInChildren<UILabel>().text);
		Assert.Equal("", nodes[2].GetComponentInChildren<UILabel>().text);
		// The selected round's cost label shows 1, the single bar that each fight in these tests
		// takes.
		Assert.Equal("1", Label<UILabelSelectedEventEnergyCost>(map.transform.parent).text);

		// The difficulty button is built on the map's object, with its private difficulty field
		// set to Extreme and an AudioSource beside it.
		GameObject extreme = Child(map.gameObject, "extreme", typeof(AudioSource), typeof(UIButtonDifficulty));
		Set(extreme.GetComponent<UIButtonDifficulty>(), "difficulty", Const.Difficulty.Extreme);
		map.OnChangeDifficulty(extreme);
		Assert.Equal(Text("Difficulty.Extreme"), Label<UILabelSelectedEventDifficulty>(map.transform.parent).text);
		map.OnPlay();
		// At Extreme the play stops at a confirmation popup first, and GlobalVars counts that
		// popup.
		Assert.True(EventSelectController.Instance.DifficultyPopup.activeSelf);
		Assert.Equal(1, game.NumExtremeDifficultyPopups);

		// Confirming starts the fight: one bar spent from 6 leaves 5, and the map screen is
		// hidden.
		map.OnPlayConfirmation();
		Engine.Run(1f);
		Assert.Equal(5, game.EnergyBarsCount);
		Assert.False(map.transform.parent.gameObject.activeSelf);
		Assert.Equal("game", Application.loadedLevelName);
	}

	[Fact]
	public void AClickedNodeScrollsTheMapOnlySideways()
	{
		Boot();
		EventMap(3);
		Engine.Run(0.1f);
		Transform view = EventSelectController.Instance.NodeList[0].transform.parent;
		// The view is moved by hand to y 40 before the click; after the scroll settles, y must
		// still be 40 while only x moves.
		view.localPosition = new Vector3(view.localPosition.x, 40f, 0f);
		Engine.Click(EventSelectController.Instance.NodeList[1].gameObject);
		Engine.Run(1f);
		Assert.Equal(40f, view.localPosition.y);
	}

	// in the editor, outside play, there is no GlobalVars: a node shows as undiscovered
	[Fact]
	public void ANodeWithoutTheGameShowsUndiscovered()
	{
		// Only the parts the node reads are built: its own UISprite, a number label, the star
		// sprite and the undiscovered sprite name.
		EventSelectNode node = Add<EventSelectNode>(n =>
		{
			n.gameObject.AddComponent<UISprite>();
			Child(n.gameObject, "number", typeof(UILabel));
			Set(n, "starsSprite", Child(n.gameObject, "stars", typeof(UISprite)).GetComponent<UISprite>());
			Set(n, "UnDiscoveredSpriteName", "undiscovered");
		});
		Engine.Step(0.1f);
		Assert.Equal("undiscovered", node.GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void ShortOfEnergyTheMapStillTakesClicksAndARefillCostsCoins()
	{
		Boot();
		EventSelectListener map = EventMap(2);
		game.RoundId = Const.TutorialNodesCount + 1;
		// Removing all 6 bars empties the battery before the event screen starts.
		game.RemoveBars(6);
		map.StartEvent();
		Engine.Run(1f);
		// The node click still selects the first map round, although there is no energy to play
		// it.
		Engine.Click(EventSelectController.Instance.NodeList[0].gameObject);
		Assert.Equal(Const.TutorialNodesCount, (int)game.RoundId);

		// the life-refill popup's slot of another toy: a hurt samurai is healed for coins (260 more per 5 rounds reached)
		UICharacterSwitcherBtn slot = Add<UICharacterSwitcherBtn>(b =>
		{
			// The slot gets only the parts the switcher writes to: its button, card texture, life
			// bar and two background sprites.
			b.gameObject.AddComponent<UIButton>();
			b.switcherId = 1;
			Set(b, "cardTexture", Child(b.gameObject, "card", typeof(UITexture)).GetComponent<UITexture>());
			Set(b, "lifeBar", Child(b.gameObject, "life", typeof(UIProgressBar)).GetComponent<UIProgressBar>());
			Set(b, "bg", Child(b.gameObject, "bg", typeof(UISprite)).GetComponent<UISprite>());
			Set(b, "bgBottom", Child(b.gameObject, "bottom", typeof(UISprite)).GetComponent<UISprite>());
		}, map.gameObject);
		// The samurai's life is set to 40, so the switch below must heal it to FightersLife and
		// charge for the refill.
		game.SetLifeBar(Const.Champion.Samurai, 40);
		map.SendMessage("OnSwitchCharacter", slot.gameObject);
		Assert.Equal((float)Const.FightersLife, game.GetLifeBar(Const.Champion.Samurai));
		Assert.Equal(Const.InitialCoins - Const.RefillLifeBarCostCoins - 260, game.GetCurrency(Const.CurrencyType.Coins));
		// The slot's life bar shows full life as progress 1.
		Assert.Equal(1f, slot.GetComponentInChildren<UIProgressBar>().value);
	}

	// a dialog layout with one page a label, each label under its own page object
	static DialogComponent Layout(Const.DialogStyle style, int pages)
	{
		// Each layout starts with no card textures and one label slot per page, filled in just
		// below.
		DialogComponent layout = Add<DialogComponent>(d => { d.dialogStyle = style; d.textures = new UITexture[0]; d.labels = new UILabel[pages]; });
		for (int i = 0; i < pages; i++)
			layout.labels[i] = Child(Child(layout.gameObject, "page"), "text", typeof(UILabel)).GetComponent<UILabel>();
		// The layout is registered with the controller that Boot created and then hidden, so only
		// showing a dialog makes it visible.
		DialogController.Instance.dialogComponentList.Add(layout);
		layout.gameObject.SetActive(false);
		return layout;
	}

	static DialogData Dialog(Const.DialogType type, params string[] keys)
	{
		// The given keys become the dialog's page texts; it has no cards unless a test sets
		// dialogCardData afterwards.
		return Add<DialogData>(d => { d.dialogType = type; d.dialogCardData = new DialogCardData[0]; d.dialogText = keys; });
	}

	[Fact]
	public void ADialogShowsOnceInTheLayoutOfItsPageCountAndOkRoutesIt()
	{
		Boot();
		EventSelectListener map = EventMap(4);
		game.RoundId = 9;
		// One layout has a single page and the other two; the tests expect a one-text dialog to
		// use the first and a two-text dialog the second.
		DialogComponent single = Layout(Const.DialogStyle.Single, 1), twoPages = Layout(Const.DialogStyle.Double, 2);
		Dialog(Const.DialogType.DXX_FightBB, "Dialog.FightBB");
		Dialog(Const.DialogType.D13_LevelUpFreeDiamonds, "Dialog.LevelUp.1", "Dialog.LevelUp.2");
		DialogListener ok = Add<DialogListener>();
		// One step lets the new layouts, dialogs and listener start.
		Engine.Step(0.1f);

		// round 9 first shows the fight dialog; its OK starts the fight
		map.OnPlay();
		Assert.True(single.gameObject.activeSelf);
		Assert.Equal(Text("Dialog.FightBB"), single.labels[0].text);
		// OK on the fight dialog starts the fight, spending a bar from 6 to 5.
		ok.SendMessage("OnOK");
		Engine.Run(1f);
		Assert.Equal(5, game.EnergyBarsCount);
		Assert.False(single.gameObject.activeSelf);
		map.transform.parent.gameObject.SetActive(true);
		// The second play of the same round shows no dialog and spends another bar, 5 to 4.
		map.OnPlay();
		Engine.Run(1f);
		Assert.False(single.gameObject.activeSelf);
		Assert.Equal(4, game.EnergyBarsCount);

		// two pages: the first OK turns the page, the second gives the free diamond
		int diamonds = game.GetCurrency(Const.CurrencyType.Diamonds);
		DialogController.Instance.ShowDialog(Const.DialogType.D13_LevelUpFreeDiamonds);
		Assert.True(twoPages.gameObject.activeSelf);
		ok.SendMessage("OnOK");
		// The first OK activates the second page, the parent object of labels[1], and gives no
		// diamond yet.
		Assert.True(twoPages.labels[1].transform.parent.gameObject.activeSelf);
		Assert.Equal(diamonds, game.GetCurrency(Const.CurrencyType.Diamonds));
		ok.SendMessage("OnOK");
		Assert.Equal(diamonds + 1, game.GetCurrency(Const.CurrencyType.Diamonds));
		Assert.False(DialogController.Instance.IsShowingDialog);
		Assert.True(DialogController.Instance.HasShownDialog(Const.DialogType.D13_LevelUpFreeDiamonds));

		// The share message leaves a DialogKit entry whose dialogId is the level-up share id.
		ok.SendMessage("OnSHARELevelUp");
		Assert.Equal(Const.FBShareLvlUpDialogId, DialogKit.Last.dialogId);
	}

	[Fact]
	public void ADialogWithFewerCardsThanTheLayoutHasSlotsShowsItsCards()
	{
		Boot();
		DialogComponent single = Layout(Const.DialogStyle.Single, 1);
		// Two card slots but only one card: the first slot must receive it.
		single.textures = new[] { Child(single.gameObject, "card", typeof(UITexture)).GetComponent<UITexture>(), Child(single.gameObject, "card", typeof(UITexture)).GetComponent<UITexture>() };
		Texture2D card = new Texture2D(4, 4);
		Dialog(Const.DialogType.DXX_FightBB, "Dialog.FightBB").dialogCardData = new[] { new DialogCardData { cardTexture = card, dialogCardType = Const.DialogCardType.UseDialogCard } };
		Engine.Step(0.1f);
		DialogController.Instance.ShowDialog(Const.DialogType.DXX_FightBB);
		Assert.Same(card, single.textures[0].mainTexture);
	}

	// the level-up dialog in its own layout, which has a page more than the dialog has texts
	[Fact]
	public void ADialogInAnExplicitStyleFillsAndPagesThatLayout()
	{
		Boot();
		// The LevelUp layout has three pages for the dialog's two texts, while the Double layout,
		// which would fit two texts, must stay hidden.
		DialogComponent twoPages = Layout(Const.DialogStyle.Double, 2), levelUp = Layout(Const.DialogStyle.LevelUp, 3);
		Dialog(Const.DialogType.D13_LevelUpFreeDiamonds, "Dialog.LevelUp.1", "Dialog.LevelUp.2");
		DialogListener ok = Add<DialogListener>();
		Engine.Step(0.1f);
		// The explicit style makes the dialog use the LevelUp layout rather than the two-page one.
		DialogController.Instance.ShowDialog(Const.DialogType.D13_LevelUpFreeDiamonds, Const.DialogStyle.LevelUp);
		Assert.Equal(Text("Dialog.LevelUp.2"), levelUp.labels[1].text);
		ok.SendMessage("OnOK");
		// OK turns from the first to the second page of the LevelUp layout.
		Assert.True(levelUp.labels[1].transform.parent.gameObject.activeSelf);
		Assert.False(twoPages.gameObject.activeSelf);
	}

	// the capsule screen: the machine (animator with its Spin state script, a "Vending" box before the
	// main camera), the controller with its prize panel, the open/closed popup with its wait timer
	CapsuleMachine Capsule(params Const.CapsuleRandomItemType[] sureItems)
	{
		// The camera is tagged MainCamera and placed 10 units back from the origin on z.
		Add<Camera>(c => { c.tag = "MainCamera"; c.transform.position = new Vector3(0, 0, -10); });
		GameObject screen = new GameObject("capsule");
		UIWeAreOpenClosed popup = Add<UIWeAreOpenClosed>(p =>
		{
			// Each popup part is its own child, and the wait label sits under the closed
			// description.
			p.titleOpenGO = Child(p.gameObject, "open"); p.descOpenGO = Child(p.gameObject, "open"); p.btnOpenGO = Child(p.gameObject, "open");
			p.titleClosedGO = Child(p.gameObject, "closed"); p.btnClosedGO = Child(p.gameObject, "closed");
			p.descClosedGO = Child(p.gameObject, "closed");
			Child(p.descClosedGO, "wait", typeof(UILabel), typeof(UILabelCapsuleMachineWaitTimer));
		}, screen);
		Add<CapsuleController>(c =>
		{
			c.weAreOpenClosedGO = popup.gameObject;
			c.itemContainerGO = Child(c.gameObject, "item");
			c.capsuleUIGO = Child(c.gameObject, "ui");
			c.capsuleItemLabel = Child(c.itemContainerGO, "name", typeof(UILabel)).GetComponent<UILabel>();
			c.capsuleSubtitleLabel = Child(c.itemContainerGO, "subtitle", typeof(UILabel)).GetComponent<UILabel>();
			c.capsuleItemUISprite = Child(Child(c.itemContainerGO, "icon"), "sprite", typeof(UISprite)).GetComponent<UISprite>();
			c.capsuleItemUITexture = Child(Child(c.itemContainerGO, "icon"), "texture", typeof(UITexture)).GetComponent<UITexture>();
			c.powerupWidgetBG = Child(c.itemContainerGO, "bg", typeof(UISprite)).GetComponent<UISprite>();
			c.particlePrefabs = new UnityEngine.Object[0];
			c.loadFighters = Child(c.gameObject, "fighters", typeof(LoadFighters)).GetComponent<LoadFighters>();
			// Spin k, counted from 1, costs 100·k coins: 100 for the first spin, 200 for the
			// second.
			c.costCoins = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[Const.CapsuleMachineMaxSpins];
			for (int i = 0; i < c.costCoins.Length; i++)
				c.costCoins[i] = 100 * (i + 1);
			c.chanceInfoList = new List<ChanceInfo>();
			// Only the item types passed in get chance 1 and all others 0, so a prize drawn by
			// chance is one of them; each sprite name is the enum name.
			foreach (Const.CapsuleRandomItemType item in Enum.GetValues(typeof(Const.CapsuleRandomItemType)))
				c.chanceInfoList.Add(new ChanceInfo { itemType = item, itemChance = Array.IndexOf(sureItems, item) < 0 ? 0 : 1, spriteName = item.ToString() });
		}, screen);
		Add<CapsuleListener>(null, screen);
		return Add<CapsuleMachine>(m =>
		{
			// The tests call ExitState on this Animator to finish a spin and have the prize handed
			// out.
			m.gameObject.AddComponent<Animator>().AddBehaviour(ScriptableObject.CreateInstance<CapsuleSpinState>());
			// The machine's collider is tagged Vending; the tap test below clicks the machine at a
			// screen position.
			m.gameObject.AddComponent<BoxCollider>().tag = "Vending";
		}, screen);
	}

	[Fact]
	public void ASpinCostsCoinsByItsCountAndItsEndAwardsThePrize()
	{
		Boot();
		game.RoundId = Const.FreeSpecialAttacksRoundId;
		// One bar is taken so that the battery prize of the first spin can bring the count back to
		// 6.
		game.RemoveBars(1);
		CapsuleMachine machine = Capsule(Const.CapsuleRandomItemType.Diamond);
		CapsuleController prize = CapsuleController.Instance;
		Engine.Run(0.2f);
		// After 0.2 seconds the open/closed popup is up and waits for OK.
		Assert.True(prize.IsShowingOpenClosePopup);

		// OK on the "we are open" popup spins; the first prize is always a battery bar
		UIWeAreOpenClosed.Instance.OnOK();
		// The first spin costs costCoins[0] = 100.
		Assert.Equal(Const.InitialCoins - 100, game.GetCurrency(Const.CurrencyType.Coins));
		machine.GetComponent<Animator>().ExitState();
		Assert.Equal(6, game.EnergyBarsCount);
		Assert.True(prize.itemContainerGO.activeSelf);
		Assert.Equal(Text("Capsule.Desc.YouGot") + " " + Text("Capsule.Item.ToyBattery"), prize.capsuleItemLabel.text);

		// a tap on the machine spins again for the second spin's price; this prize is drawn by the chance list
		Engine.Run(0.6f);
		// Fire1 is held for exactly one step at this mouse position and then released, a single
		// tap.
		Engine.SetMousePosition(new Vector3(640, 360, 0));
		Engine.SetButton("Fire1", true);
		Engine.Step(0.1f);
		Engine.SetButton("Fire1", false);
		// The second spin costs 200 more, 300 in all, and hides the previous prize while it spins.
		Assert.Equal(Const.InitialCoins - 300, game.GetCurrency(Const.CurrencyType.Coins));
		Assert.False(prize.itemContainerGO.activeSelf);
		int diamonds = game.GetCurrency(Const.CurrencyType.Diamonds);
		machine.GetComponent<Animator>().ExitState();
		Assert.Equal(diamonds + 1, game.GetCurrency(Const.CurrencyType.Diamonds));
		Assert.Equal("Diamond", prize.capsuleItemUISprite.spriteName);
	}

	[Fact]
	public void TheLastSpinLocksTheMachineUntilDiamondsOrTheWaitReopenIt()
	{
		Boot();
		game.RoundId = Const.FreeSpecialAttacksRoundId;
		CapsuleMachine machine = Capsule(Const.CapsuleRandomItemType.Coins);
		Engine.Run(0.2f);
		UIWeAreOpenClosed popup = UIWeAreOpenClosed.Instance;
		// Starting one below the maximum makes the next OK the last spin, which locks the machine
		// at once.
		machine.NumSpins = Const.CapsuleMachineMaxSpins - 1;
		popup.OnOK();
		Assert.True(game.CapsuleMachineLocked);
		machine.GetComponent<Animator>().ExitState();
		Engine.Run(0.6f);
		// A spin request while the machine is locked shows the popup again instead of spinning.
		machine.transform.parent.GetComponentInChildren<CapsuleListener>().SendMessage("OnUISpin");
		Assert.True(popup.gameObject.activeSelf);
		Assert.False(CapsuleController.Instance.itemContainerGO.activeSelf);
		Engine.Step(0.1f);
		Assert.True(popup.btnClosedGO.activeSelf);

		int diamonds = game.GetCurrency(Const.CurrencyType.Diamonds);
		// OK on the closed popup buys a reopen: one diamond, the spin count reset to 0, and the
		// open button shown again.
		popup.OnOK();
		Engine.Step(0.1f);
		Assert.False(game.CapsuleMachineLocked);
		Assert.Equal(0, (int)machine.NumSpins);
		Assert.Equal(diamonds - 1, game.GetCurrency(Const.CurrencyType.Diamonds));
		Assert.True(popup.btnOpenGO.activeSelf);

		machine.NumSpins = Const.CapsuleMachineMaxSpins - 1;
		popup.OnOK();
		popup.gameObject.SetActive(true);
		// Backdating the lock by 60.5 seconds leaves about 660 seconds of the wait, shown as
		// 11:00; backdating by 721 seconds below clears it.
		game.CapsuleMachineLockedTime = game.CurrentTime.AddSeconds(-60.5);
		Engine.Run(1.1f);
		UILabel wait = popup.GetComponentInChildren<UILabelCapsuleMachineWaitTimer>().GetComponent<UILabel>();
		Assert.Equal(Text("Capsule.Desc.ComeBack") + "\n11:00 " + Text("Button.Min"), wait.text);
		// 721 seconds covers the whole wait plus a second, so the next run reopens the machine at
		// 0 spins.
		game.CapsuleMachineLockedTime = game.CurrentTime.AddSeconds(-721);
		Engine.Run(1.1f);
		Assert.False(game.CapsuleMachineLocked);
		Assert.Equal(0, (int)machine.NumSpins);

		// locked and reopened for diamonds, it stays open after a restart
		machine.NumSpins = Const.CapsuleMachineMaxSpins - 1;
		// The first OK takes the last spin and locks the machine; the second, on the closed popup,
		// pays a diamond to reopen it.
		popup.OnOK();
		popup.OnOK();
		// The paid reopen is saved, so the restarted game boots unlocked.
		Restart();
		Boot();
		Assert.False(game.CapsuleMachineLocked);

		// locked again, the wait passes while the game is closed: it opens at 0 spins
		machine = Capsule(Const.CapsuleRandomItemType.Coins);
		Engine.Run(0.2f);
		machine.NumSpins = Const.CapsuleMachineMaxSpins - 1;
		UIWeAreOpenClosed.Instance.OnOK();
		// The lock time is backdated past the wait before Restart, so the new boot finds the wait
		// over.
		game.CapsuleMachineLockedTime = game.CurrentTime.AddSeconds(-721);
		Restart();
		Boot();
		Assert.False(game.CapsuleMachineLocked);
		Assert.Equal(0, (int)game.CapsuleMachineNumSpins);
	}

	[Fact]
	public void AnUnkeptLoaderOfDuplicatedBundleFightersRemovesItsClonesAndLeavesTheBundlesOwn()
	{
		GameObject original = new GameObject("Spartan");
		// The bundle loader holds the original fighter object in its fighters list.
		AssetBundleFighterLoader bundle = Add<AssetBundleFighterLoader>(b => b.fighters.Add(original));
		// With duplicate set, the loader clones the bundle's fighter under itself, which the child
		// count of 1 shows; persistent is off.
		LoadFighters fighters = Add<LoadFighters>(l => { Set(l, "duplicate", true); l.persistent = false; });
		Assert.Equal(1, fighters.transform.childCount);

		fighters.gameObject.SetActive(false);
		Engine.Step(0.1f);
		// Disabling the loader and stepping once removes the cloned child.
		Assert.Equal(0, fighters.transform.childCount);
		Assert.Equal(new[] { original }, bundle.fighters);
		// A Unity-style == null is true for a destroyed object, so false here means the bundle's
		// own object survived.
		Assert.False(original == null);
	}
}
