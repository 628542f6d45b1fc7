/*
 * Exercises the store, ads, rating, sharing, Facebook and Google Play Games flows through the
 * service singletons SmartIAP, AdmobAd, ChartboostAd, DialogKit, FacebookSNS, TwitterSNS,
 * MessagingKit and GoogleGPGS. Their public fields and helpers let each test script a purchase
 * result, a dialog answer, friends, scores or a session, and then read back posts, counts and
 * shown UI. Boot from the base class loads the save first. The helpers then build the banner and
 * store, the Facebook boot objects and menu, friend rows and the battery display, waking each one
 * only after its fields are written. Tests that call Restart midway rebuild what they need and set
 * any session again afterwards.
 */
using System.Collections.Generic;
using NativeToolbox;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
	/// <summary>
	/// This body runs after the base constructor's Restart, so every test starts from these static
	/// values.
	/// </summary>
	public ServicesTests()
	{
		// statics a paid big battery or earlier ads leave behind
		Const.EnergyMaxBars = 6;
		AdMgr.gameOverCount = 0;
		AdMgr.restartCount = 0;
		AdMgr.HasInterstitial = false;
		AdMgr.ShowAds = true;
	}


	// The energy banner with its popups, the main menu and a currency store (a coin pack, then a diamond pack).
	static EnergyBannerListener BannerWithStore(out GameObject store, out GameObject storeScroll)
	{
		// Both objects are woken with empty lists already in place.
		Add<MyToysTutorial>(t => t.labelGOs = new GameObject[0]);
		Add<DialogController>(d => { d.dialogComponentList = new List<DialogComponent>(); Set(d, "dialogsList", new List<DialogData>()); });
		// The store starts inactive; buying coins or diamonds from the banner is expected to open
		// it.
		GameObject st = store = Child(null, "CurrencyStore", false);
		GameObject scroll = storeScroll = Child(st, "Scroll");
		scroll.AddComponent<UIScrollView>();
		GameObject grid = Child(scroll, "Grid");
		UICenterOnChild center = grid.AddComponent<UICenterOnChild>();
		// Coins sit at x 0 and Diamonds at x 400, so centring on diamonds sets the scroll's
		// SpringPanel target to -400 and centring on coins sets it back to 0.
		Child(grid, "Coins").transform.localPosition = new Vector3(0f, 0f, 0f);
		Child(grid, "Diamonds").transform.localPosition = new Vector3(400f, 0f, 0f);
		// The pack order follows the grid children: the coin pack first, then the diamond pack.
		Add<CurrencyStoreController>(c => { Set(c, "_packs", new CurrencyPack[] { new CurrencyPack { amountCoins = 1000 }, new CurrencyPack { amountDiamonds = 10 } }); Set(c, "_centerOnChild", center); }, st);
		GameObject stage = Child(null, "Stage");
		// With both the stage and the store in hand, the menu can hide the stage when the store
		// opens, which the store test checks.
		Add<MainMenuListener>(m => { Set(m, "_stageGO", stage); Set(m, "_currencyStoreGO", st); });
		return Banner();
	}

	// The boot objects of the social services and the menu's Facebook part, as the menu scene holds them.
	static FacebookMenuListener Facebook(int rounds = 30)
	{
		// The ladder gets one entry per round, 30 by default, each with one opponent.
		OpponentLadder ladder = Add<OpponentLadder>(l =>
		{
			l.opponentsList = new Const.OpponentType[rounds];
			l.numOpponentsList = new int[rounds];
			for (int i = 0; i < rounds; i++) l.numOpponentsList[i] = 1;
		});
		Add<FacebookRandomUsers>();
		Add<FacebookSaveData>();
		// One step passes before the menu exists, so a session already set in FacebookSNS is taken
		// up first; the menu then gets three steps of its own.
		Add<FacebookMgr>();
		Engine.Step(0.1f);
		GameObject aztec = Child(null, "Aztec", false);
		// Only the fourth reskin is filled in, Gold at 50 diamonds; the first-connection reward is
		// expected to make it owned.
		aztec.AddComponent<MaterialChanger>().reskins = new ReskinInfo[] { new ReskinInfo(), new ReskinInfo(), new ReskinInfo(), new ReskinInfo { name = "Gold", priceDiamonds = 50 } };
		// FacebookMenu turns every GameObject field into an inactive child. The player card is
		// then replaced by an active child and the Facebook card by an inactive one, so sign-in
		// can swap the two.
		FacebookMenuListener menu = FacebookMenu(m => { m.fighterAztec = aztec; m.playerCardGO = Child(m.gameObject, "PlayerCard"); m.facebookCardGO = Child(m.gameObject, "FacebookCard", false); });
		for (int i = 0; i < 3; i++) Engine.Step(0.1f);
		return menu;
	}

	// A friend row: name label and a ticked checkbox.
	static T Row<T>(GameObject parent) where T : Component
	{
		// The checkbox starts ticked, so each friend is selected for sending unless a test unticks
		// them.
		GameObject row = Child(parent, "Row");
		T tab = row.AddComponent<T>();
		GameObject name = Child(row, "Name");
		name.AddComponent<UILabel>();
		GameObject check = Child(row, "Check");
		check.AddComponent<UIToggle>().startsActive = true;
		Set(tab, "facebookGONameText", name);
		Set(tab, "facebookGOCheckBox", check);
		return tab;
	}

	// The invite/help screen of the menu: two tabs, a friend row in each.
	static FacebookInviteHelpController InviteHelp(FacebookMenuListener menu)
	{
		// The controller is added to the menu's inactive invite/help object, with one friend row
		// per tab; the two-friend test expects a second help row to appear anyway.
		FacebookInviteHelpController help = menu.FacebookInviteHelp.AddComponent<FacebookInviteHelpController>();
		help.btnInviteFriends = Child(menu.FacebookInviteHelp, "InviteTab");
		help.btnInviteFriends.AddComponent<UISprite>();
		help.btnHelpFriends = Child(menu.FacebookInviteHelp, "HelpTab");
		help.btnHelpFriends.AddComponent<UISprite>();
		help.scrollViewInviteFriends = Child(menu.FacebookInviteHelp, "Invite");
		help.scrollViewInviteFriends.AddComponent<UIScrollView>();
		help.scrollViewHelpFriends = Child(menu.FacebookInviteHelp, "Help");
		help.scrollViewHelpFriends.AddComponent<UIScrollView>();
		help.friendsToInviteTabs.Add(Row<FacebookUserTabController>(help.scrollViewInviteFriends).gameObject);
		help.friendsToHelpTabs.Add(Row<FacebookUserTabController>(help.scrollViewHelpFriends).gameObject);
		return help;
	}

	// The battery display: 6 small bars and 10 big ones.
	static EnergyBarsController Bars()
	{
		// The label is switched on only after its Animator and EnergyLabelAnimation are added, and
		// it then serves as the controller's minus-one label.
		GameObject label = Child(null, "EnergyLabel", false);
		label.AddComponent<UILabel>();
		label.AddComponent<Animator>();
		EnergyLabelAnimation anim = label.AddComponent<EnergyLabelAnimation>();
		label.SetActive(true);
		return Add<EnergyBarsController>(c =>
		{
			c.barSmall = Child(c.gameObject, "Small");
			c.barBig = Child(c.gameObject, "Big");
			c.LastBarsGradient = new Color[0];
			Set(c, "_minusOneLabel", anim);
			// Small bars get ids 0 to 5 and big bars ids 0 to 9; the store test expects the big
			// bars hidden until the maximum reaches 10.
			foreach (GameObject bar in new[] { c.barSmall, c.barBig })
				for (int i = 0; i < (bar == c.barSmall ? 6 : 10); i++)
				{
					GameObject b = Child(bar, "Bar" + i, false);
					b.AddComponent<UISprite>();
					b.AddComponent<Animator>();
					b.AddComponent<EnergyBarAnimation>().id = i;
					b.SetActive(true);
				}
		});
	}

	[Fact]
	public void StoreOpensCentredAndOnlyAPaidPurchaseEnlargesTheBattery()
	{
		GlobalVars game = Boot();
		EnergyBarsController bars = Bars();
		EnergyBannerListener banner = BannerWithStore(out GameObject store, out GameObject scroll);
		Engine.Step(0.1f);

		// Buying diamonds opens the store, hides the stage and centres the scroll on the diamond
		// pack at x 400.
		banner.OnBuyDiamonds();
		Assert.True(store.activeSelf);
		Assert.False(banner.MainMenuListener.StageGO.activeSelf);
		Assert.Equal(-400f, scroll.GetComponent<SpringPanel>().target.x);
		banner.OnBuyCoins();
		Assert.Equal(0f, scroll.GetComponent<SpringPanel>().target.x);

		// With no purchase set to succeed, enlarging the battery leaves the maximum at 6 and the
		// big bars hidden.
		banner.OnEnlargeBattery();
		Engine.Step(0.1f);
		Assert.Equal(6, (int)Const.EnergyMaxBars);
		Assert.False(bars.barBig.activeSelf);

		// After SucceedNextPurchase the same call raises the maximum to 10, fills the battery and
		// shows the big bars.
		SmartIAP.Instance().SucceedNextPurchase();
		banner.OnEnlargeBattery();
		Engine.Step(0.1f);
		Assert.Equal(10, (int)Const.EnergyMaxBars);
		Assert.Equal(10, game.EnergyBarsCount);
		Assert.True(bars.barBig.activeSelf);
	}

	[Fact]
	public void EveryThirdGameOverShowsAnInterstitialUntilAdsAreBoughtAwayAndAVideoRefillsTheBattery()
	{
		GlobalVars game = Boot();
		Add<AdMgr>();
		Add<VungleAdListener>();
		EnergyBannerListener banner = BannerWithStore(out _, out _);
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		// Interstitials from both ad networks are counted together.
		int Shown() => AdmobAd.Instance().interstitialsShown + ChartboostAd.Instance().interstitialsShown;

		// After three game overs, the asserts expect one interstitial by the second restart and a
		// second one on the third, counting from the zeroed counters.
		for (int i = 0; i < 3; i++) AdMgr.OnGameOver();
		AdMgr.OnRestart();
		AdMgr.OnRestart();
		Assert.Equal(1, Shown());
		AdMgr.OnRestart();
		Assert.Equal(2, Shown());

		// A watched video refills a battery that was drained by four bars back to the maximum.
		game.RemoveBars(4);
		banner.OnWatchAdFreeEnergy();
		Engine.Step(0.1f);
		Assert.Equal((int)Const.EnergyMaxBars, game.EnergyBarsCount);

		// The first remove-ads purchase is not set to succeed and changes nothing. The second
		// succeeds, after which six game overs show no interstitial.
		SmartIAP.Instance().Purchase(Billing.Instance.RemoveAdsSku);
		Engine.Step(0.1f);
		Assert.False(game.HasRemoveAds());
		SmartIAP.Instance().SucceedNextPurchase();
		SmartIAP.Instance().Purchase(Billing.Instance.RemoveAdsSku);
		Engine.Step(0.1f);
		for (int i = 0; i < 6; i++) AdMgr.OnGameOver();
		Assert.Equal(2, Shown());

		// After a restart on the same save folder, ShowAds is forced back on, yet the saved
		// purchase still blocks interstitials.
		Restart();
		Boot();
		Add<AdMgr>();
		AdMgr.ShowAds = true;
		Engine.Step(0.1f);
		for (int i = 0; i < 6; i++) AdMgr.OnGameOver();
		Assert.Equal(0, Shown());
	}

	[Fact]
	public void RateAnswersAreSaved()
	{
		GlobalVars game = Boot();
		// Answering Later waits AppRateLaterWaitRounds rounds, and each UpdateAppRateWaitRounds
		// call takes one away; answering No, Thanks sets AppRateNeverWaitRounds.
		game.ShowRateDialog();
		DialogKit.Answer("Later");
		Assert.Equal(Const.AppRateLaterWaitRounds, game.GetAppRateWaitRounds());
		game.UpdateAppRateWaitRounds();
		Assert.Equal(Const.AppRateLaterWaitRounds - 1, game.GetAppRateWaitRounds());
		game.ShowRateDialog();
		DialogKit.Answer("No, Thanks");
		Assert.Equal(Const.AppRateNeverWaitRounds, game.GetAppRateWaitRounds());
		game.ShowRateDialog();
		// Rate Now marks the app rated and opens the Android rate link; once rated, the dialog no
		// longer opens.
		DialogKit.Answer("Rate Now");
		Assert.True(game.GetAppRated());
		Assert.Equal(game.RateMeUrlAndroid, Application.LastOpenedURL);
		game.ShowRateDialog();
		Assert.Empty(DialogKit.Open);
	}

	[Fact]
	public void SharesPostTheTypedTextAndPayThePrizeOncePerDayAndALikeIsSaved()
	{
		GlobalVars game = Boot();
		EnergyBannerListener banner = BannerWithStore(out _, out _);
		// The page id and the signed-in session are set before the Facebook boot objects wake.
		game.FacebookPageId = "page";
		FacebookSNS.Instance().loggedIn = true;
		Facebook();
		int coins = game.GetCurrency(Const.CurrencyType.Coins);

		game.OnFacebookShareLevelUp();
		// The dialog is answered OK with typed text. The post is that text, then the level-up
		// message, then the Facebook link, joined by spaces.
		DialogKit.Answer("OK", "Look");
		Engine.Step(0.1f);
		Assert.Equal("Look " + game.GetLevelUpMsg() + " " + game.FacebookUrl, FacebookSNS.Instance().posts[0]);
		// The first share pays SharePrizeCoins and closes the Facebook prize; the next post still
		// goes out but pays nothing.
		Assert.Equal(coins + Const.SharePrizeCoins, game.GetCurrency(Const.CurrencyType.Coins));
		Assert.False(game.CanPostFB());
		game.LastScore = 1234;
		game.OnFacebookShareLastScore();
		DialogKit.Answer("OK", "Again");
		Engine.Step(0.1f);
		Assert.Equal("Again " + game.GetLastScoreMsg() + " " + game.FacebookUrl, FacebookSNS.Instance().posts[1]);
		Assert.Contains("1234", game.GetLastScoreMsg());
		Assert.Equal(coins + Const.SharePrizeCoins, game.GetCurrency(Const.CurrencyType.Coins));

		// Twitter has its own prize, so a tweet still pays once and then closes that prize as
		// well.
		banner.OnSendTwitter();
		Engine.Step(0.1f);
		Assert.Single(TwitterSNS.Instance().posts);
		Assert.Equal(coins + 2 * Const.SharePrizeCoins, game.GetCurrency(Const.CurrencyType.Coins));
		Assert.False(game.CanPostTW());

		banner.OnSendMail();
		Assert.Equal(game.GetViralMsg(), MessagingKit.LastEmail.body);

		// A like counts only once FacebookSNS lists the page as liked.
		banner.OnSendFacebookLike();
		Engine.Step(0.1f);
		Assert.False(game.FBLiked);
		FacebookSNS.Instance().likedPages.Add("page");
		banner.OnSendFacebookLike();
		Engine.Step(0.1f);
		Assert.True(game.FBLiked);
	}

	[Fact]
	public void AShareWhileSignedOutShowsThePostFailedMessageAndPaysNothing()
	{
		GlobalVars game = Boot();
		int coins = game.GetCurrency(Const.CurrencyType.Coins);
		game.OnFacebookShareLastScore();
		DialogKit.Answer("OK", "Look");
		Engine.Step(0.1f);
		// Signed out, the share ends in the FBPost_ErrorId dialog, pays nothing and leaves the
		// Facebook prize open.
		Assert.Equal(Const.FBPost_ErrorId, DialogKit.Last.dialogId);
		Assert.Equal(coins, game.GetCurrency(Const.CurrencyType.Coins));
		Assert.True(game.CanPostFB());
	}

	[Fact]
	public void SignInGivesTheFirstConnectionRewardOnceAndSignOutRestoresTheButtons()
	{
		GlobalVars game = Boot();
		Add<LocalizationMgr>();
		EnergyBannerListener banner = BannerWithStore(out _, out _);
		FacebookMenuListener menu = Facebook();
		InviteHelp(menu);
		// While signed out, the login and incentivised buttons show and the logout button is
		// hidden.
		Assert.True(menu.FacebookBtn.activeSelf);
		Assert.True(menu.FacebookIncentivizedBtn.activeSelf);
		Assert.False(menu.FacebookLogoutBtn.activeSelf);
		int diamonds = game.GetCurrency(Const.CurrencyType.Diamonds);
		ReskinInfo gold = menu.fighterAztec.GetComponent<MaterialChanger>().reskins[3];

		// a like while signed out signs in as the menu's button does
		banner.OnSendFacebookLike();
		// Sign-in passes through the connecting status to success one step later, and the login
		// button is swapped for logout.
		Assert.True(menu.FacebookStatusConnecting.activeSelf);
		Engine.Step(0.1f);
		Assert.True(menu.FacebookStatusSuccess.activeSelf);
		Assert.True(FacebookMgr.Instance.GetFacebookLoginStatus());
		Assert.True(menu.FacebookLogoutBtn.activeSelf);
		Assert.False(menu.FacebookBtn.activeSelf);
		// Accepting success shows the gift and swaps the player card for the Facebook card.
		// Claiming pays 10 diamonds, gives the Gold Aztec skin and records the first connection.
		menu.OnFacebookStatusAcceptSuccess();
		Assert.True(menu.FacebookGift.activeSelf);
		Assert.False(menu.playerCardGO.activeSelf);
		Assert.True(menu.facebookCardGO.activeSelf);
		menu.OnFacebookClaimReward();
		Assert.Equal(diamonds + 10, game.GetCurrency(Const.CurrencyType.Diamonds));
		Assert.True(game.IsReskinOwned(Const.Champion.Aztec, gold));
		Assert.True(FacebookSaveData.Instance.GetFacebookFirstConnection());

		// with no friends the invite screen waits, then gives up; the button tries again and waits for the friends
		Engine.Run(6f);
		// Six seconds without friends leave the invite screen closed. After a press, adding a
		// friend and fetching the list opens it within a second.
		Assert.False(menu.FacebookInviteHelp.activeSelf);
		menu.OnFacebookInviteHelpPressed();
		FacebookSNS.Instance().friends.Add(new FacebookUserInfo { id = "7", firstName = "Ann", lastName = "Friend" });
		FacebookSNS.Instance().GetUserFriends();
		Engine.Run(1f);
		Assert.True(menu.FacebookInviteHelp.activeSelf);

		// Logging out restores the login button and clears the login status.
		menu.OnFacebookLogout();
		Engine.Step(0.1f);
		Assert.True(menu.FacebookBtn.activeSelf);
		Assert.False(menu.FacebookLogoutBtn.activeSelf);
		Assert.False(FacebookMgr.Instance.GetFacebookLoginStatus());

		// Signing in again fills round 5 of the full board with six entries and gives the map list
		// one entry per random name. No second gift is offered, and the diamonds stay the same.
		menu.OnFacebookLogin();
		Engine.Step(0.1f);
		Assert.Equal(6, FacebookMgr.Instance.facebookScores_fullLB.FindAll(f => f.round == 5).Count);
		Assert.Equal(FacebookRandomUsers.Instance._facebookNamesNum, FacebookMgr.Instance.facebookScores_progMap.Count);
		menu.OnFacebookStatusAcceptSuccess();
		Assert.False(menu.FacebookGift.activeSelf);
		Assert.Equal(diamonds + 10, game.GetCurrency(Const.CurrencyType.Diamonds));

		// the next start finds the session and signs in by itself
		Restart();
		// The session is set after Restart, so the new boot signs in by itself and the menu shows
		// logout without a press.
		FacebookSNS.Instance().loggedIn = true;
		Boot();
		menu = Facebook();
		Assert.True(FacebookMgr.Instance.GetFacebookLoginStatus());
		Assert.True(menu.FacebookLogoutBtn.activeSelf);
		Assert.False(menu.FacebookBtn.activeSelf);
	}

	[Fact]
	public void ARoundsScoreIsPostedMergedWithTheFriendsAndFakesAndShownInTheRoundsPopup()
	{
		GlobalVars game = Boot();
		FacebookUserInfo ann = new FacebookUserInfo { id = "7", firstName = "Ann", lastName = "Friend" };
		FacebookSNS.Instance().friends.Add(ann);
		// Scores carry the round above bit 20 and the points below it: (5 << 20) + 2000 is
		// 5244880, which is Ann's 2000 points in round 5.
		FacebookSNS.Instance().scores[ann.id] = (5 << 20) + 2000;
		FacebookSNS.Instance().loggedIn = true;
		FacebookMenuListener menu = Facebook();
		GameObject popup = menu.FacebookLBPopUp;
		GameObject scroll = Child(popup, "Scroll");
		scroll.AddComponent<UIScrollView>();
		GameObject row = Child(scroll, "Row");
		FacebookUserTabLBController tab = row.AddComponent<FacebookUserTabLBController>();
		tab.facebookGONameText = Child(row, "Name");
		tab.facebookGONameText.AddComponent<UILabel>();
		tab.facebookGOPointsText = Child(row, "Points");
		tab.facebookGOPointsText.AddComponent<UILabel>();
		FacebookLBPopUpController lb = popup.AddComponent<FacebookLBPopUpController>();
		lb.ScrollView = scroll;
		lb.meBtn = Child(popup, "Me", false);
		lb.friendsRankTab.Add(row);

		// a win of the round at map node 10 moves on to 11; the results row posts the round played
		game.RoundId = 11;
		// With RoundId 11, the post for SelectedRound - 1 is expected to store round 5 and 1500
		// points.
		FacebookMgr.Instance.PostScoreOnFacebook(game.SelectedRound - 1, 1500);
		Assert.Equal((5 << 20) + 1500, FacebookSNS.Instance().scores[FacebookSNS.Instance().player.id]);
		// Back at node 10, entering the map loads round 5's board: the player's 1500, Ann's 2000
		// and four fakes, six entries in all, with Ann and the player also on the map list.
		game.RoundId = 10;
		menu.OnEnterProgressionMap();
		Engine.Step(0.1f);
		List<FriendScore> board = FacebookMgr.Instance.facebookScores_fullLB.FindAll(f => f.round == 5);
		Assert.Equal(6, board.Count);
		Assert.Equal(1500, board.Find(f => f.bOwnData).score);
		Assert.Equal(2000, board.Find(f => f.userId == ann.id).score);
		Assert.Equal(4, board.FindAll(f => f.bIsFake == 1).Count);
		Assert.Contains(FacebookMgr.Instance.facebookScores_progMap, f => f.userId == ann.id && f.round == 5);
		Assert.Contains(FacebookMgr.Instance.facebookScores_progMap, f => f.bOwnData && f.round == 5);

		// After 0.3 seconds the popup shows six rows. Row five is Ann with her formatted points,
		// row six is the local player, and the Me button is shown.
		menu.OnEventStationPressed();
		Engine.Run(0.3f);
		Assert.Equal(6, lb.friendsRankTab.Count);
		FacebookUserTabLBController fifth = lb.friendsRankTab[4].GetComponent<FacebookUserTabLBController>();
		Assert.Equal("Ann Friend", fifth.facebookGONameText.GetComponent<UILabel>().text);
		Assert.Equal(game.GetFormattedNumber(2000), fifth.facebookGOPointsText.GetComponent<UILabel>().text);
		Assert.Equal("Local Player", lb.friendsRankTab[5].GetComponent<FacebookUserTabLBController>().facebookGONameText.GetComponent<UILabel>().text);
		Assert.True(lb.meBtn.activeSelf);

		// a round with no scores shows no rows
		game.RoundId = 28;
		// OnChanged re-reads the round, and for round 28, which has no scores, the first row and
		// Me are hidden.
		lb.OnChanged();
		Assert.False(lb.friendsRankTab[0].activeSelf);
		Assert.False(lb.meBtn.activeSelf);
	}

	[Fact]
	public void APlayerSixthOfSevenInARoundSeesTheTopSix()
	{
		GlobalVars game = Boot();
		for (int i = 0; i < 6; i++)
		{
			FacebookUserInfo friend = new FacebookUserInfo { id = "f" + i, firstName = "Friend", lastName = i.ToString() };
			FacebookSNS.Instance().friends.Add(friend);
			// Friends f0 to f5 score from 7000 down to 2000 in round 5, so the player's 2500 falls
			// between f4's 3000 and f5's 2000.
			FacebookSNS.Instance().scores[friend.id] = (5 << 20) + 7000 - i * 1000;
		}
		FacebookSNS.Instance().loggedIn = true;
		FacebookMenuListener menu = Facebook();
		FacebookMgr.Instance.PostScoreOnFacebook(5, 2500);
		game.RoundId = 10;
		menu.OnEnterProgressionMap();
		Engine.Step(0.1f);
		// The board keeps six entries in score order, which drops f5 below the player.
		List<FriendScore> board = FacebookMgr.Instance.facebookScores_fullLB.FindAll(f => f.round == 5);
		Assert.Equal(new[] { "f0", "f1", "f2", "f3", "f4", FacebookSNS.Instance().player.id }, board.ConvertAll(f => f.userId));
	}

	[Fact]
	public void AFriendIsAskedForABatteryForThreeDiamondsAndAnAcceptedRequestRefillsTheEnergy()
	{
		GlobalVars game = Boot();
		Add<LocalizationMgr>();
		EnergyBannerListener banner = BannerWithStore(out _, out _);
		FacebookUserInfo ann = new FacebookUserInfo { id = "7", firstName = "Ann", lastName = "Friend" };
		FacebookSNS.Instance().friends.Add(ann);
		FacebookSNS.Instance().loggedIn = true;
		FacebookMenuListener menu = Facebook();
		// The signed-in friend is expected in friendsToHelpList once the Facebook boot has run.
		Assert.Single(FacebookMgr.Instance.friendsToHelpList);

		FacebookInviteHelpController help = InviteHelp(menu);
		int diamonds = game.GetCurrency(Const.CurrencyType.Diamonds);

		// The banner's Facebook button opens the invite/help screen with Ann on the help row;
		// sending with her ticked shows the three-diamond gift.
		banner.OnSendFacebook();
		Engine.Step(0.1f);
		Assert.True(menu.FacebookInviteHelp.activeSelf);
		Assert.Equal("Ann Friend", help.friendsToHelpTabs[0].GetComponentInChildren<UILabel>().text);
		menu.OnFacebookInviteHelpSend();
		Engine.Step(0.1f);
		Assert.True(menu.FacebookGift3Diamonds.activeSelf);
		// Claiming pays 3 diamonds and leaves CanPostFB false.
		menu.OnFacebookClaimReward3Diamonds();
		Assert.Equal(diamonds + 3, game.GetCurrency(Const.CurrencyType.Diamonds));
		Assert.False(game.CanPostFB());

		// The inbox allows two friends but starts with one row; a request fills the first row with
		// Ann and leaves a second row hidden.
		FacebookInboxController inbox = menu.FacebookInbox.AddComponent<FacebookInboxController>();
		inbox.ScrollView = Child(menu.FacebookInbox, "Scroll");
		inbox.ScrollView.AddComponent<UIScrollView>();
		inbox.maxFriendsNum = 2;
		inbox.friendsInboxTab.Add(Row<FacebookUserTabInboxController>(inbox.ScrollView).gameObject);
		game.RemoveBars(3);
		FacebookMgr.Instance.OnAppRequestReceivedCall(new FacebookAppRequest { id = "r1", userId = ann.id });
		Engine.Run(0.3f);
		Assert.Equal("Ann Friend", inbox.friendsInboxTab[0].GetComponentInChildren<UILabel>().text);
		Assert.False(inbox.friendsInboxTab[1].activeSelf);
		// Accepting refills the battery that was drained by three bars and empties the request
		// queue.
		inbox.OnFacebookInboxPopUpAccept();
		Assert.Equal((int)Const.EnergyMaxBars, game.EnergyBarsCount);
		Assert.Empty(FacebookMgr.Instance.enqueueFacebookRequests);
	}

	[Fact]
	public void AFriendGoneFromTheListGetsNoRequestFromItsHiddenRow()
	{
		Boot();
		Add<LocalizationMgr>();
		FacebookUserInfo bob = new FacebookUserInfo { id = "8", firstName = "Bob", lastName = "Friend" };
		FacebookSNS.Instance().friends.Add(new FacebookUserInfo { id = "7", firstName = "Ann", lastName = "Friend" });
		FacebookSNS.Instance().friends.Add(bob);
		FacebookSNS.Instance().loggedIn = true;
		FacebookMenuListener menu = Facebook();
		FacebookInviteHelpController help = InviteHelp(menu);
		// With two friends, the help screen shows a second row; once Bob is gone and the list is
		// fetched again, that row is hidden.
		menu.OnFacebookRecommend();
		Assert.True(help.friendsToHelpTabs[1].activeSelf);
		menu.OnFacebookInviteHelpClose();

		FacebookSNS.Instance().friends.Remove(bob);
		FacebookSNS.Instance().GetUserFriends();
		Engine.Step(0.1f);
		menu.OnFacebookRecommend();
		Assert.False(help.friendsToHelpTabs[1].activeSelf);
		// With Ann's row unticked and Bob's row hidden, sending reaches no one, so no gift
		// appears.
		help.friendsToHelpTabs[0].GetComponent<FacebookUserTabController>().SetCheckBoxValue(false);
		menu.OnFacebookInviteHelpSend();
		Engine.Step(0.1f);
		Assert.False(menu.FacebookGift3Diamonds.activeSelf);
	}

	[Fact]
	public void AchievementsAndLeaderboardsButtonsSignInThenShowAndStarsAndMovesAreCountedAndSaved()
	{
		GlobalVars game = Boot();
		GoogleGPGS gpgs = GoogleGPGS.Instance();
		// Three stars on round 7 before Google sign-in leave NumStars3 at 0.
		game.SetStars(7, 3);
		Assert.Equal(0, (int)game.NumStars3);

		// The first click signs in and shows nothing; the second shows achievements, and the
		// leaderboards button then shows its own screen.
		game.OnAchievementsClick();
		Assert.Null(gpgs.shownUI);
		game.OnAchievementsClick();
		Assert.Equal("achievements", gpgs.shownUI);
		game.OnLeaderboardsClick();
		Assert.Equal("leaderboards", gpgs.shownUI);

		// Once signed in, a three-star round counts 1 toward the Hollywood Star achievement and
		// two combos count 2 toward Combo Maniac.
		game.SetStars(8, 3);
		game.NumMovesCombos++;
		game.NumMovesCombos++;
		Assert.Equal(1, gpgs.achievements[game.GPGSHollywoodStarACHId]);
		Assert.Equal(2, gpgs.achievements[game.GPGSComboManiacACHId]);

		// After a restart on the same save, the star and combo counters and round 8's stars are
		// read back.
		Restart();
		game = Boot();
		Assert.Equal(1, (int)game.NumStars3);
		Assert.Equal(2, (int)game.NumMovesCombos);
		Assert.Equal(3, game.GetStars(8));
	}
}
