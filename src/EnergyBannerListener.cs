/*
 * Runs the top banner of the menus: energy, currency and social buttons, six popup screens, the
 * back button and the Escape key, all through one singleton set in Awake. Button handlers log an
 * analytics event, usually with RoundId and ReachedRoundId, and then show or hide popups or pass
 * control to shared managers such as GlobalVars, CurrencyStoreController and the menu listener.
 * Update runs Refresh once the saved player data is loaded, and it sets the back button's
 * visibility every frame. OnBack resolves the Escape key by closing the most specific open layer
 * first.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnergyBannerListener : MonoBehaviour {
	
	/// <summary>
	/// Each popup reference must be assigned in the Inspector, because Awake, ShowingPopupScreen
	/// and CloseAllPopupScreens use them without null checks.
	/// </summary>
	[SerializeField]	private GameObject _getMoreEnergyScreen = null;
	[SerializeField]	private GameObject _getFreeEnergyScreen = null;
	[SerializeField]	private GameObject _notEnoughDiamondsScreen = null;
	[SerializeField]	private GameObject _notEnoughCoinsScreen = null;
	[SerializeField]	private GameObject _getMoreToysScreen = null;
	[SerializeField]	private GameObject _getMoreUpgradesScreen = null;
	public GameObject GetMoreEnergyScreen { get { return _getMoreEnergyScreen; } }
	public GameObject GetFreeEnergyScreen { get { return _getFreeEnergyScreen; } }
	public GameObject NotEnoughDiamondsScreen { get { return _notEnoughDiamondsScreen; } }
	public GameObject NotEnoughCoinsScreen { get { return _notEnoughCoinsScreen; } }
	public GameObject GetMoreToysScreen { get { return _getMoreToysScreen; } }
	public GameObject GetMoreUpgradesScreen { get { return _getMoreUpgradesScreen; } }

	
	/// <summary>
	/// Found by FindObjectOfType in Awake and null if the scene has none. OnBuyDiamonds,
	/// OnBuyCoins, OnBack and OnGetMoreToysOK use it without a check.
	/// </summary>
	private MainMenuListener mainMenuListener = null;

	/// <summary>
	/// Both labels are told to re-read through OnCharacterChanged.
	/// </summary>
	[SerializeField]	private UILabelCharacterName _characterName = null;
	[SerializeField]	private UILabelCharacterTier _characterTier = null;
	
	public MainMenuListener MainMenuListener { get { return mainMenuListener; } }

	[SerializeField]	private GameObject backButtonGO = null;
	
	
	#region Singleton

	/// <summary>
	/// Set in every Awake, so the last instance to wake wins. Instance is null until then.
	/// </summary>
	private static EnergyBannerListener _instance;
	/// <summary>
	/// Set in Awake and cleared by Refresh, so Refresh runs once per component lifetime, on the
	/// first frame GlobalVars reports loaded prefs.
	/// </summary>
	private bool bNeedsRefresh;

	public void OnCharacterChanged() {
		_characterName.OnChanged();
		_characterTier.OnChanged();
	}


	/// <summary>
	/// This flag only records the request. Update combines it with dialog state and the free-energy
	/// screen before it touches backButtonGO.
	/// </summary>
	bool bShowBackBtn = true;
	public void ShowBackButton() {
		bShowBackBtn = true;
	}

	public void HideBackButton() {
		bShowBackBtn = false;
	}

	/// <summary>
	/// Reads the real object state rather than bShowBackBtn, so after ShowBackButton or
	/// HideBackButton it can lag until the next Update.
	/// </summary>
	public bool IsShowingBackBtn { get { return backButtonGO.activeInHierarchy; } }
	
	public static EnergyBannerListener Instance
	{
		get { return _instance; }
	}

	private void Awake()
	{
		_instance = this;
		mainMenuListener = FindObjectOfType(typeof(MainMenuListener)) as MainMenuListener;
		bNeedsRefresh = true;
		
		// The get-more-energy screen is left as authored in the scene. Refresh hides it later if
		// any bars remain.
		_getFreeEnergyScreen.SetActive (false);
		_notEnoughDiamondsScreen.SetActive (false);
		_notEnoughCoinsScreen.SetActive (false);
		_getMoreToysScreen.SetActive (false);
		_getMoreUpgradesScreen.SetActive (false);
	}
	#endregion

	/// <summary>
	/// Uses activeSelf, so a popup whose own flag is on counts as showing even if a parent is
	/// inactive.
	/// </summary>
	public bool ShowingPopupScreen(){
		return 
			_getFreeEnergyScreen.activeSelf 	||
			_getMoreEnergyScreen.activeSelf 	||
			_notEnoughDiamondsScreen.activeSelf ||
			_notEnoughCoinsScreen.activeSelf    ||
			_getMoreToysScreen.activeSelf 		||
			_getMoreUpgradesScreen.activeSelf ;
	}


	/// <summary>
	/// Unlike Awake, this also hides the get-more-energy screen.
	/// </summary>
	public void CloseAllPopupScreens() {
		_getMoreEnergyScreen.SetActive (false);		
		_getFreeEnergyScreen.SetActive (false);
		_notEnoughDiamondsScreen.SetActive (false);
		_notEnoughCoinsScreen.SetActive (false);
		_getMoreToysScreen.SetActive (false);
		_getMoreUpgradesScreen.SetActive (false);
	}


	void Update()
	{
		// Unity also reports the Android back button as Escape, so both route through OnBack.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnBack();
		}

		// Checks GlobalVars before Refresh so energy counts are read only after the saved data is
		// loaded.
		if(bNeedsRefresh && GlobalVars.Instance && GlobalVars.Instance.LoadedPlayerPrefs)
		{
			Refresh();
		}

		// && binds tighter than ||, so the button shows when it is requested and no dialog is up,
		// or whenever the free-energy screen is in the hierarchy, even if it was hidden or a
		// dialog is open.
		backButtonGO.SetActive(bShowBackBtn && DialogController.Instance && !DialogController.Instance.IsShowingDialog || _getFreeEnergyScreen.activeInHierarchy);
	}

	private void Refresh()
	{
		bNeedsRefresh = false;

		// For example, with 2 bars left the gate screen closes, and with 0 it stays as the scene
		// left it.
		if(GlobalVars.Instance.EnergyBarsCount > 0)
		{
			_getMoreEnergyScreen.SetActive(false);
		}
	}


	/// <summary>
	/// Does nothing during the toys tutorial or a dialog. Otherwise it opens the currency store if
	/// needed and scrolls to diamonds.
	/// </summary>
	public void OnBuyDiamonds() {
		if (MyToysTutorial.Instance.IsShowingTutorial)
			return;

		if (DialogController.Instance.IsShowingDialog)
			return;
		
		// This reads the store object's own hierarchy state, while the lines below activate its
		// parent.
		if (!CurrencyStoreController.Instance.transform.gameObject.activeInHierarchy ) {
			NotEnoughCoinsScreen.SetActive (false);
			NotEnoughDiamondsScreen.SetActive (false);
			// Runs before the store parent is activated.
			mainMenuListener.CacheAndHidePreviousScreen ();
			CurrencyStoreController.Instance.transform.parent.gameObject.SetActive (true);
			
			// Log 'buy diamonds' event
			string eventName = "Energy-OnBuyDiamonds";
			Dictionary< string, string > eventParams = new Dictionary<string, string> ();
			eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
			eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
			FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);
		}

		// Centering runs whether or not the store was already open.
		CurrencyStoreController.Instance.CenterOnDiamonds ();
	}
	/// <summary>
	/// Same flow as OnBuyDiamonds, but it tests the store's parent and centers on coins.
	/// </summary>
	public void OnBuyCoins() {
		if (MyToysTutorial.Instance.IsShowingTutorial)
			return;
		
		if (DialogController.Instance.IsShowingDialog)
			return;
		
		if (!CurrencyStoreController.Instance.transform.parent.gameObject.activeInHierarchy ) {
			NotEnoughCoinsScreen.SetActive (false);
			NotEnoughDiamondsScreen.SetActive (false);
			mainMenuListener.CacheAndHidePreviousScreen ();
			CurrencyStoreController.Instance.transform.parent.gameObject.SetActive (true);
			
			// Log 'buy coins' event
			string eventName = "Energy-OnBuyCoins";
			Dictionary< string, string > eventParams = new Dictionary<string, string> ();
			eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
			eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
			FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);
		}
		
		CurrencyStoreController.Instance.CenterOnCoins ();
		}
	/// <summary>
	/// The level-up text box is suppressed while the missing-diamonds-for-toy box is showing.
	/// OnClickedPR uses the same guard.
	/// </summary>
	public void OnClickedLevel() {
		if(!TextBoxMgr.Instance.IsShowing(Const.TextBoxType.MissingXXXDiamondsForToy)){
			TextBoxMgr.Instance.ShowTextBox (Const.TextBoxType.LevelUp_ForDiamonds);
		}
	}
	public void OnClickedPR() {
		if(!TextBoxMgr.Instance.IsShowing(Const.TextBoxType.MissingXXXDiamondsForToy)){
			TextBoxMgr.Instance.ShowTextBox (Const.TextBoxType.PR_Explanation);
		}
	}

	/// <summary>
	/// Resolves back in priority order: social popup, event-select popups, currency store, banner
	/// popups, toy info panel, zoom or specials panel, in-game return to stage, then the main menu.
	/// It logs Energy-OnBack every time except when the tutorial returns early.
	/// </summary>
	public void OnBack()
	{
		if (MyToysTutorial.Instance.IsShowingTutorial)
			return;

		if (FacebookMenuListener.Instance.IsShowingPopup())
			FacebookMenuListener.Instance.OnBack ();
		else {
			if( EventSelectController.Instance && EventSelectController.Instance.gameObject.activeInHierarchy &&
				(EventSelectController.Instance.DifficultyPopup.activeInHierarchy 		||
				 EventSelectController.Instance.RefillLifeBarsPopup.activeInHierarchy)	)
			{
				// Cancels play while the difficulty or refill popup of an active event selector is
				// visible.
				EventSelectListener.Instance.OnPlayCancel ();
			} else if (CurrencyStoreController.Instance.transform.parent.gameObject.activeInHierarchy) {
				// With the store open, back goes to the menu listener, which restores the previous
				// screen.
				mainMenuListener.OnBack ();
			} else if (ShowingPopupScreen ()) {
				// Only one popup closes per press, in this order. If the toys and not-enough-coins
				// popups are both open, the first press closes only the toys popup.
				if (_getMoreToysScreen.activeSelf)
					_getMoreToysScreen.SetActive (false);
				else if(_getMoreUpgradesScreen.activeSelf)
					_getMoreUpgradesScreen.SetActive(false);
				else if (_getFreeEnergyScreen.activeSelf) {
					// Backing out of free energy returns to the get-more-energy screen instead of
					// closing everything.
					_getFreeEnergyScreen.SetActive (false);
					_getMoreEnergyScreen.SetActive (true);
				} else if (_notEnoughDiamondsScreen.activeSelf)
					_notEnoughDiamondsScreen.SetActive (false);
				else if (_notEnoughCoinsScreen.activeSelf)
					_notEnoughCoinsScreen.SetActive (false);
				else if(_getMoreEnergyScreen.activeSelf)
					_getMoreEnergyScreen.SetActive (false);
			} else if (mainMenuListener.MyToysGO.activeInHierarchy && MyToysController.Instance.InfoPanelGO.activeInHierarchy) {
				MyToysController.Instance.HideInfoPanel ();
			} else if (mainMenuListener && mainMenuListener.ZoomController && mainMenuListener.ZoomController.IsZoomedIn ()) {
				// While zoomed in, an open specials panel closes first, and only a second press
				// zooms out.
				if (SpecialAttackListener.Instance.gameObject.activeInHierarchy) {
					SpecialAttackListener.Instance.OnCloseSpecialsPanel ();
				}
				else {
					mainMenuListener.ZoomController.ZoomOut ();
				}
			} else if (GlobalVars.Instance.OnGame ()) {
				// During a game, back resets consumables on the HUD and reloads the stage.
				FlurryAnalytics.Instance ().LogEvent ("Results-BackToStage");
				
				HudListener.Instance.ResetConsumables();
				PersistentSceneMgr.Instance.LoadStage ();
			} else {
				mainMenuListener.OnBack ();
			}
		}
		


		// Log back event
		FlurryAnalytics.Instance ().LogEvent ("Energy-OnBack");
	}
	
	/// <summary>
	/// Starts the purchase of the enlarge-bar SKU and changes no popup here.
	/// </summary>
	public void OnEnlargeBattery()
	{
		SmartIAP.Instance().Purchase(Billing.Instance.EnlargeBarSku);
	}
	
	
	/// <summary>
	/// Logs the event, then charges Const.FillEnergyPrice in diamonds and tops the battery up to
	/// Const.EnergyMaxBars.
	/// </summary>
	public void OnFillEnergy()
	{
		string eventName = "Energy-OnFillEnergy";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);

		// If diamonds are short, it swaps the gate screen for the not-enough-diamonds popup and
		// charges nothing.
		if (GlobalVars.Instance.GetCurrency(Const.CurrencyType.Diamonds) < (int)Const.FillEnergyPrice) {
			_notEnoughDiamondsScreen.SetActive (true);
			_getMoreEnergyScreen.SetActive(false);
		}else {
			// Debits before adding bars. With a 5-bar maximum and 2 bars left, AddBars receives 3.
			GlobalVars.Instance.DebitBalance(Const.CurrencyType.Diamonds, (int)Const.FillEnergyPrice);
			
			// add remaining bars needed
			GlobalVars.Instance.AddBars((int)Const.EnergyMaxBars - GlobalVars.Instance.EnergyBarsCount);
			_getMoreEnergyScreen.SetActive(false);
		}
	}

	/// <summary>
	/// Replaces the gate screen with the free-energy screen. OnBack reverses this swap.
	/// </summary>
	public void OnGetFreeEnergy()
	{
		string eventName = "Energy-OnGetFreeEnergy";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);

		_getFreeEnergyScreen.SetActive (true);
		_getMoreEnergyScreen.SetActive (false);
	}
	
	public void OnWatchAdFreeEnergy()
	{
		string eventName = "Energy-OnWatchAdFreeEnergy";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);

		// The ad is only requested here and no bars are added. The gate screen closes at once.
		AdMgr.OnShowVideoAd(IncentivizedAdType.BatteryRefill);
		_getMoreEnergyScreen.SetActive(false);
	}


	public void OnGetMoreToysOK()
	{
		string eventName = "Energy-OnGetMoreToysOK";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);

		_getMoreToysScreen.SetActive(false);
		
		// Hides the stage view before opening the toy store.
		if(StageListener.Instance && StageListener.Instance.gameObject.activeInHierarchy) {
			StageListener.Instance.transform.parent.gameObject.SetActive(false);
		}

		// The toy filled in by CanBuyToy decides which champion becomes selected before the toy
		// store is shown.
		ToyBoxData toyItem;
		GlobalVars.Instance.CanBuyToy (out toyItem);
		GlobalVars.Instance.SetSelectedTBDataByChampion (toyItem.champion);

		mainMenuListener.ToyStoreGO.SetActive (true);
	}
	
	public void OnGetMoreToysCANCEL()
	{
		string eventName = "Energy-OnGetMoreToysCANCEL";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);

		_getMoreToysScreen.SetActive(false);
		// Both cancel handlers set this shared static counter to the same value.
		Const.BuyPopupCancelCount = Const.RoundsToWaitBeforeNextBuyPopup;
	}
	

	public void OnGetMoreUpgradesOK()
	{
		string eventName = "Energy-OnGetMoreUpgradesOK";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);

		_getMoreUpgradesScreen.SetActive(false);
		
		//Make sure we are in stage scene
		if( !StageController.Instance.gameObject.activeInHierarchy){
			// The stage view is activated and the selected champion fitted only when the stage was
			// not already active.
			StageController.Instance.transform.parent.gameObject.SetActive(true);
			AvatarSwitcherStage.Instance.FitSelectedChampion();
		}

		// Opens upgrades before selecting a part, so the part chosen by CanBuyUpgrade lands in an
		// open panel.
		StageListener.Instance.OnUpgrade();

		//Show upgrades panel and the selected part 
		UpgradeData data;
		GlobalVars.Instance.CanBuyUpgrade(out data);
		UpgradeListener.Instance.OnSelectPart (data.upgradePart);
	}
	
	public void OnGetMoreUpgradesCANCEL()
	{
		string eventName = "Energy-OnGetMoreUpgradesCANCEL";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);

		_getMoreUpgradesScreen.SetActive(false);
		Const.BuyPopupCancelCount = Const.RoundsToWaitBeforeNextBuyPopup;
	}

	/// <summary>
	/// Logs the event and closes the gate screen without changing energy.
	/// </summary>
	public void OnWait()
	{
		string eventName = "Energy-OnWait";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);

		_getMoreEnergyScreen.SetActive(false);
	}

	/// <summary>
	/// Ignored during the tutorial or a dialog.
	/// </summary>
	public void OnEnergyClick()
	{
		if (MyToysTutorial.Instance.IsShowingTutorial)
			return;

		if (DialogController.Instance.IsShowingDialog)
			return;
		
		// Only show gate screen if no other pop up
		if (!_getMoreEnergyScreen.activeSelf 
		    && !_getFreeEnergyScreen.activeSelf 
		    && !_notEnoughDiamondsScreen.activeSelf){
			
			// Opening the gate also hides the toys and upgrades popups, so only one offer shows at
			// a time.
			_getMoreEnergyScreen.SetActive (true);
			_getMoreToysScreen.SetActive (false);
			_getMoreUpgradesScreen.SetActive (false);
		}

		// The event is logged even when an existing popup blocked the gate screen.
		string eventName = "Energy-OnEnergyClick";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);
	}

	public void OnSendMail()
	{
		string eventName = "Energy-OnSendMail";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);

		GlobalVars.Instance.OnOpenMailComposerRecommend();
	}

	/// <summary>
	/// If a post is not yet allowed, it shows the wait message and returns before logging.
	/// </summary>
	public void OnSendTwitter()
	{
		if(!GlobalVars.Instance.CanPostTW())
		{
			TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.WaitOneDayTWPost);
			return;
		} 
			
		string eventName = "Energy-OnSendTwitter";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);

		GlobalVars.Instance.OnTwitterRecommend();
	}

	/// <summary>
	/// Same gating as OnSendTwitter, and it also skips the recommend call when no social menu
	/// listener exists.
	/// </summary>
	public void OnSendFacebook()
	{
		if(!GlobalVars.Instance.CanPostFB())
		{
			TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.WaitOneDayFBPost);
			return;
		} 

		string eventName = "Energy-OnSendFacebook";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);

		if(FacebookMenuListener.Instance != null)
		{
			FacebookMenuListener.Instance.OnFacebookRecommend();
		}
	}

	/// <summary>
	/// An existing like shows a message and logs nothing.
	/// </summary>
	public void OnSendFacebookLike()
	{
		if(GlobalVars.Instance.FBLiked)
		{
			TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.AlreadyFBLike);
			return;
		} 

		string eventName = "Energy-OnSendFacebookLike";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);
		
		GlobalVars.Instance.OnFacebookLike();
	}

	/// <summary>
	/// Opens the popup without closing others, unlike the insufficient-diamonds path in
	/// OnFillEnergy.
	/// </summary>
	public void OnNotEnoughDiamonds()
	{
		string eventName = "Energy-OnNotEnoughDiamonds";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);

		_notEnoughDiamondsScreen.SetActive(true);
	}

	/// <summary>
	/// Opens the popup without closing others. OnBack closes it after the diamonds popup.
	/// </summary>
	public void OnNotEnoughCoins()
	{
		string eventName = "Energy-OnNotEnoughCoins";
		Dictionary< string, string > eventParams = new Dictionary<string, string> ();
		eventParams.Add ("RoundId",GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId",GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);

		_notEnoughCoinsScreen.SetActive(true);
	}
}
