/*
 * Drives the character-select stage screen: it answers its buttons, swaps the shown fighter,
 * switches between the brief, upgrade and reskin modes, and hands control to other screens or
 * starts a match. Every public handler first checks bGameStartInitiated, so once LoadGame begins,
 * input is ignored until it finishes or fails. SetStageMode is the single entry for mode changes;
 * it records stageMode and then opens or closes the upgrade and reskin panels and bottom buttons.
 * Most handlers finish by sending an analytics event that holds the champion and round numbers
 * read from GlobalVars.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class StageListener : MonoBehaviour
{
	/// <summary>
	/// Set at the start of LoadGame and cleared when it ends or fails the energy check; while it is
	/// true the guarded handlers, SetStageMode included, return at once.
	/// </summary>
	private bool bGameStartInitiated;
	public bool IsGameStartInitiated { get { return bGameStartInitiated; } }

	/// <summary>
	/// Time.time of the last successful avatar switch. Time.time stays the same within a frame, so
	/// a second next or prev press in that frame is dropped.
	/// </summary>
	private float lastSwitchTime = 0;
	/// <summary>
	/// Bottom buttons under the parent, gathered once in Awake; ShowBottomButtons toggles only
	/// these.
	/// </summary>
	private List<UIBottomButton> _bottomButtonsList;
	/// <summary>
	/// Every entry is refreshed together in OnCharacterChanged, along with the three single labels
	/// below.
	/// </summary>
	[SerializeField]
	private UILabelCharacterName[] _UILabelCharacterNames;
	[SerializeField]
	private UILabelCharacterShortDesc _UILabelCharacterShortDesc;
	[SerializeField]
	private UILabelCharacterWeapon _UILabelCharacterWeapon;
	[SerializeField]
	private UILabelCharacterSpecial _UILabelCharacterSpecial;
	[SerializeField]
	private UILocked uiLocked;
	
	private static StageListener _instance;
	/// <summary>
	/// Lazy accessor: Awake normally sets _instance, and this lookup is used only when it is read
	/// before that.
	/// </summary>
	public static StageListener Instance
	{
		get
		{
			if(_instance == null) 
			{
				// Resources.FindObjectsOfTypeAll also returns inactive objects, so the instance is
				// found while its screen is hidden; the first match is taken.
				_instance = Resources.FindObjectsOfTypeAll(typeof(StageListener))[0] as StageListener;
				if(_instance == null)
				{
                    Debug.LogError("could not find StageListener, THIS SHOULD NOT HAPPEN!");
				}
			}
			
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;

		// GetComponentsInChildren without includeInactive skips inactive objects, so only buttons
		// active at this moment are collected.
		_bottomButtonsList = transform.parent.GetComponentsInChildren<UIBottomButton>().ToList();
		if (_bottomButtonsList.Count == 0)
			Debug.LogError("could not find bottom buttons!");

        HideAllTutorialArrows();
		// CharacterBrief closes the upgrade and reskin modes; that already shows the Stage
		// buttons, and the next line shows them again.
		SetStageMode(StageMode.CharacterBrief);
        ShowBottomButtons(Const.BottomButtonType.Stage);
	}
	
	/// <summary>
	/// Runs each time the screen is shown again, and puts it back into its stored mode.
	/// </summary>
	void OnEnable ()
    {
        // Moves the shown fighter back to the origin, but only when an avatar switcher is present.
        if (AvatarSwitcherStage.Instance)
            AvatarSwitcherStage.Instance.Player.transform.position = Vector3.zero;

        // When the specials panel is open the current mode is left as it is.
        if(!SpecialAttackListener.Instance.gameObject.activeInHierarchy)
            SetStageMode(stageMode);
    }

	#region Buttons behavours

    [SerializeField]
    private GameObject[] tutorialArrows;
    private void HideAllTutorialArrows()
    {
        for (int i = 0; i < tutorialArrows.Length; ++i)
            tutorialArrows[i].SetActive(false);
    }

	/// <summary>
	/// Logs the tap and then either buys the selected champion's toy box through the toy store or,
	/// when that box is waiting for delivery, opens the toy store screen.
	/// </summary>
	public void OnBuyMeNow()
	{
        if (IsGameStartInitiated)
        {
			print("game start already initiated, ignoring OnPlay");
			return;
        }


        string eventName = "CharacterSelect-OnBuyMeNow";
        Dictionary<string, string> eventParams = new Dictionary<string, string>();
        eventParams.Add("SelectedCharacter", GlobalVars.Instance.GetPlayerChampion().ToString());
        eventParams.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
        eventParams.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
        FlurryAnalytics.Instance().LogEvent(eventName, eventParams);

        ToyBoxData tbData = GlobalVars.Instance.GetTBDataByChampion(GlobalVars.Instance.GetPlayerChampion());
        if (!GlobalVars.Instance.IsTBWaitingForDelivery(tbData))
        {
            //buy from store
            ToyStoreListener.Instance.OnBuyToy();
            // A box that costs no diamonds refreshes the locked label right after the purchase
            // call, so the lock display matches the new state.
            if (tbData.priceDiamonds == 0)
                uiLocked.GetComponentInChildren<UILabelToyLocked>().Refresh();
        }
        else
        {
            // Hides this whole stage and shows the toy store in its place.
            transform.parent.gameObject.SetActive(false);
            ToyStoreListener.Instance.transform.parent.gameObject.SetActive(true);
        }
            

	}

	/// <summary>
	/// Moves to the next fighter and keeps GlobalVars' selection in step with it, then refreshes
	/// the labels and the energy banner.
	/// </summary>
	public void OnNextAvatar()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

        // Drops a second switch in the same frame; lastSwitchTime changes only when a switch
        // happens.
        if (lastSwitchTime == Time.time)
			return;

        // A fighter that is not idle is not swapped, but the banner, labels and analytics below
        // still run for the current fighter.
        if (AvatarSwitcherStage.Instance.Player.IsIdle())
        {
            AvatarSwitcherStage.Instance.NextPlayer();
		    // Keeps the global selected toy box in step with the fighter now shown.
		    GlobalVars.Instance.SetSelectedTBDataByChampion(AvatarSwitcherStage.Instance.Player.champion);
		    lastSwitchTime = Time.time;
        }

        EnergyBannerListener.Instance.OnCharacterChanged();
		OnCharacterChanged();

		string eventName = "CharacterSelect-OnNextAvatar";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add ("SelectedCharacter", GlobalVars.Instance.GetSelectedCharacterName(Const.CharacterType.Player));
		FlurryAnalytics.Instance().LogEvent(eventName, eventParams);

        // With the specials panel open, the camera zooms in and the panel re-centres on the new
        // toy's specials.
        if (SpecialAttackListener.Instance.gameObject.activeInHierarchy)
        {
            ZoomController.Instance.ZoomIn();
            SpecialAttackFiller.Instance.CenterOnSelectedToySpecialAttacks();
            SpecialAttackListener.Instance.OnChanged();
        }
	}

	/// <summary>
	/// Mirrors OnNextAvatar, switching to the previous fighter instead.
	/// </summary>
	public void OnPrevAvatar()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

        if (lastSwitchTime == Time.time)
            return;

        if (AvatarSwitcherStage.Instance.Player.IsIdle())
        {
            AvatarSwitcherStage.Instance.PrevPlayer();
		    GlobalVars.Instance.SetSelectedTBDataByChampion(AvatarSwitcherStage.Instance.Player.champion);
		    lastSwitchTime = Time.time;
        }

        EnergyBannerListener.Instance.OnCharacterChanged();
		OnCharacterChanged ();

		string eventName = "CharacterSelect-OnPrevAvatar";
		Dictionary<string, string> eventParams = new Dictionary<string, string> ();
		eventParams.Add ("SelectedCharacter", GlobalVars.Instance.GetSelectedCharacterName (Const.CharacterType.Player));
		FlurryAnalytics.Instance ().LogEvent (eventName, eventParams);
        
        if(SpecialAttackListener.Instance.gameObject.activeInHierarchy)
        {
            ZoomController.Instance.ZoomIn();
            SpecialAttackFiller.Instance.CenterOnSelectedToySpecialAttacks();
            SpecialAttackListener.Instance.OnChanged();
        }
	}

	/// <summary>
	/// Tells each character label to redraw itself for the newly selected fighter.
	/// </summary>
	private void OnCharacterChanged()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

		for(int i=0; i<_UILabelCharacterNames.Length; ++i)
			_UILabelCharacterNames[i].OnChanged ();
		_UILabelCharacterShortDesc.OnChanged ();
		_UILabelCharacterWeapon.OnChanged ();
		_UILabelCharacterSpecial.OnChanged ();
	}

    /// <summary>
    /// Coroutine that charges energy when the round requires it and then starts the match. The flag
    /// is set first so that, during the wait, no other button can change modes or screens.
    /// </summary>
    private IEnumerator LoadGame()
    {
        bGameStartInitiated = true;

		// Rounds below MinRoundToConsumeEnergy skip the charge and the wait and start at once.
		if(GlobalVars.Instance.RoundId >= Const.MinRoundToConsumeEnergy)
        {
			int energyCost = EventSelectController.Instance.GetSelectedEventEnergyCost();
			// The check fails only if the cost is greater than the bars held. With a cost of 2,
			// one bar stops here; two bars pass and drop to zero.
			if(energyCost > GlobalVars.Instance.EnergyBarsCount)
			{
			   print("not enough energy!");
			   GlobalVars.Instance.ShowBalloonFeeback("not enough energy!");
			   // Clears the flag before leaving so the screen takes input again.
			   bGameStartInitiated = false;
			   yield break;
			}
			
			GlobalVars.Instance.RemoveBars(energyCost);
			// Refills the selected champion's life to Const.FightersLife as part of the paid
			// start.
			GlobalVars.Instance.SetLifeBar(GlobalVars.Instance.GetPlayerChampion(), Const.FightersLife);

			// Gives the energy bar time to show the removal before the screen is hidden.
			yield return new WaitForSeconds(Const.EnergyRemoveBarWaitTime);
		}

        SpecialAttackListener.Instance.OnCloseSpecialsPanel();

        // Deactivating the parent stops coroutines on this object, but no yield follows, so the
        // two lines below still run in this same step.
        transform.parent.gameObject.SetActive (false);
        GlobalVars.Instance.StartGame();

        bGameStartInitiated = false;
    }

	/// <summary>
	/// Main forward button. With no energy it opens the get-more-energy screen. Otherwise it
	/// branches on whether the champion is bought and on the round number, and it sends its
	/// analytics event on every path that gets past the energy check.
	/// </summary>
	public void OnNext()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

		// The energy screen opens only at exactly zero bars; a shortfall that is not zero is
		// caught later in LoadGame.
		if (GlobalVars.Instance.EnergyBarsCount == 0)
		{
			EnergyBannerListener.Instance.GetMoreEnergyScreen.SetActive(true);
            return;
		}

		// Only a purchased champion can go on to the specials panel, a match or the event map.
		if (GlobalVars.Instance.GetTBIsPurchased(GlobalVars.Instance.GetPlayerChampion()))
		{
            bool isShowSpecialUnlockedByRound = GlobalVars.Instance.RoundId >= Const.MinRoundToShowSpecialButtons;
            bool isSpecialShown = SpecialAttackListener.Instance && SpecialAttackListener.Instance.gameObject.activeInHierarchy;
            // The first press opens the specials panel when the round allows it. With the panel
            // already open, the press falls through to the branches below.
            if (GlobalVars.Instance.RoundId >= Const.FreeSpecialAttacksRoundId &&
                isShowSpecialUnlockedByRound &&
                !isSpecialShown)
            {
                SpecialAttackListener.Instance.OnOpenSpecialsPanel();
               
            }
            else if (GlobalVars.Instance.RoundId <= Const.FreeSpecialAttacksRoundId)
            {
                // Reached when RoundId is at most FreeSpecialAttacksRoundId. For example, RoundId
                // equal to it with the panel already open lands here.
                StartCoroutine(LoadGame());
            }
            else
            {
                // Reached when RoundId is above FreeSpecialAttacksRoundId and the panel is already
                // open: it closes the stage, resets it to the brief mode and opens event
                // selection.
                SpecialAttackListener.Instance.OnCloseSpecialsPanel();
			    transform.parent.gameObject.SetActive(false);
                SetStageMode(StageMode.CharacterBrief);
			    EventSelectController.Instance.transform.parent.gameObject.SetActive(true);

                if (FacebookMenuListener.Instance != null)
                {
                    FacebookMenuListener.Instance.OnEnterProgressionMap();
                }
            }
		}
		else
		{
            // An unbought champion sends the player to the toy store.
            SpecialAttackListener.Instance.OnCloseSpecialsPanel();
			transform.parent.gameObject.SetActive(false);
			ToyStoreListener.Instance.transform.parent.gameObject.SetActive(true);
		}

		// SelectedTBData is read after the branches above, so it reflects any change they made.
		string eventName = "CharacterSelect-OnNext";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add ("champion",   GlobalVars.Instance.SelectedTBData.champion.ToString());
		eventParams.Add ("RoundId",    GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance().LogEvent(eventName, eventParams);


	}
	
	/// <summary>
	/// Forwards to the energy banner's own energy handler and logs the tap.
	/// </summary>
	public void OnRefill()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

		EnergyBannerListener.Instance.OnEnergyClick();

		string eventName = "CharacterSelect-OnRefill";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add ("champion",   GlobalVars.Instance.SelectedTBData.champion.ToString());
		eventParams.Add ("RoundId",    GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance().LogEvent(eventName, eventParams);
	}

	/// <summary>
	/// Enters upgrade mode through SetStageMode so the panel and bottom buttons change together.
	/// </summary>
	public void OnUpgrade()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

        SetStageMode(StageMode.Upgrade);

		string eventName = "CharacterSelect-OnUpgrade";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add ("champion",   GlobalVars.Instance.SelectedTBData.champion.ToString());
		eventParams.Add ("RoundId",    GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance().LogEvent(eventName, eventParams);
	}

	/// <summary>
	/// Enters reskin mode; OnReskinModeOpen sends its own event as well as the one below.
	/// </summary>
	public void OnReskin()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

        SetStageMode(StageMode.Reskin);

		string eventName = "CharacterSelect-OnReskin";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add ("champion",   GlobalVars.Instance.SelectedTBData.champion.ToString());
		eventParams.Add ("RoundId",    GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance().LogEvent(eventName, eventParams);
	}
	
	public void OnStore()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

		transform.parent.gameObject.SetActive (false);
		ToyStoreListener.Instance.transform.parent.gameObject.SetActive (true);

		string eventName = "CharacterSelect-OnStore";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add ("champion",   GlobalVars.Instance.SelectedTBData.champion.ToString());
		eventParams.Add ("RoundId",    GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance().LogEvent(eventName, eventParams);
    }

	public void OnMyToys()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

		transform.parent.gameObject.SetActive (false);
		MyToysListener.Instance.transform.parent.gameObject.SetActive (true);

		string eventName = "CharacterSelect-OnMyToys";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add ("champion",   GlobalVars.Instance.SelectedTBData.champion.ToString());
		eventParams.Add ("RoundId",    GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance().LogEvent(eventName, eventParams);
	}
	
	/// <summary>
	/// Swaps this stage for the settings object held by the main menu.
	/// </summary>
	public void OnSettings()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

		transform.parent.gameObject.SetActive (false);
		MainMenuListener.Instance.SettingsGO.SetActive (true);

		string eventName = "CharacterSelect-OnSettings";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add ("RoundId",    GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance().LogEvent(eventName, eventParams);
	}
	
	/// <summary>
	/// Buys the reskin whose icon is centred in the scroll view. Coins are checked before diamonds,
	/// so a reskin with a coin price is always charged in coins.
	/// </summary>
	public void OnReskinBuy()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

        MaterialChanger fighterMatChanger = AvatarSwitcherStage.Instance.Player.GetComponent<MaterialChanger>();
		ReskinInfo reskinInfo;
		// The reskin is matched by the texture of the centred icon, so the icon must be the one
		// MaterialChanger knows for that reskin.
		bool bFound = fighterMatChanger.GetReskinInfoByIcon(UIScrollViewSelected.Instance.CenteredGO.GetComponentInChildren<UITexture>().mainTexture, out reskinInfo);
		if(!bFound)
		{
			Debug.LogError("could not retrieve reskin");
			return;
		}

		// Logged before the funds check, so the event is sent even when the purchase is refused
		// below.
		string eventName = "CharacterSelect-OnReskinBuy";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add ("reskinName", reskinInfo.name);
		eventParams.Add ("champion",   GlobalVars.Instance.SelectedTBData.champion.ToString());
		eventParams.Add ("RoundId",    GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance().LogEvent(eventName, eventParams);

		// Example: priceCoins 500 with 400 coins shows the not-enough-coins prompt and returns, so
		// BuyReskin below is not reached.
		if(reskinInfo.priceCoins > 0)
		{
			ObscuredInt coins = GlobalVars.Instance.GetCurrency (Const.CurrencyType.Coins);
			if(coins < reskinInfo.priceCoins)
			{
				EnergyBannerListener.Instance.OnNotEnoughCoins ();
				return;
			}
			GlobalVars.Instance.DebitBalance(Const.CurrencyType.Coins, reskinInfo.priceCoins);
			// Equips and plays the effect only after the debit succeeds.
			AvatarSwitcherStage.Instance.Player.GetComponent<MaterialChanger>().SetEquippedReskin();
			UpgradeListener.Instance.OnReskinFx();
		}
		else if(reskinInfo.priceDiamonds > 0)
		{
			ObscuredInt diamonds = GlobalVars.Instance.GetCurrency (Const.CurrencyType.Diamonds);
			if(diamonds < reskinInfo.priceDiamonds)
			{
				EnergyBannerListener.Instance.OnNotEnoughDiamonds ();
				return;
			}
			GlobalVars.Instance.DebitBalance(Const.CurrencyType.Diamonds, reskinInfo.priceDiamonds);
			AvatarSwitcherStage.Instance.Player.GetComponent<MaterialChanger>().SetEquippedReskin();
			UpgradeListener.Instance.OnReskinFx();
		}

		// Also reached when both prices are zero; then nothing is debited, equipped or played, and
		// the reskin is only recorded as bought.
		GlobalVars.Instance.BuyReskin( AvatarSwitcherStage.Instance.Player.champion, reskinInfo );
	}

	/// <summary>
	/// Hides this stage, the energy screen and the main menu, and shows the capsule object.
	/// </summary>
	public void OnCapsule()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

		transform.parent.gameObject.SetActive(false);
		EnergyBannerListener.Instance.GetMoreEnergyScreen.SetActive (false);
		MainMenuListener.Instance.transform.parent.gameObject.SetActive(false);
		MainMenuListener.Instance.CapsuleGO.SetActive(true);
		
		string eventName = "CharacterSelect-OnVending";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add ("RoundId",    GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance().LogEvent(eventName, eventParams);
	}

	/// <summary>
	/// Returns true when the back press was handled here, false when the caller should go back to
	/// the main menu.
	/// </summary>
	public bool OnBack()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            // Returning true while a game start is running swallows the back press.
            return true;
        }

		switch(stageMode)
		{
			// The brief mode is the top level of this screen, so back leaves it.
			case StageMode.CharacterBrief:
				return false; // back to main menu

			case StageMode.Reskin:
				SetStageMode(StageMode.CharacterBrief);
				return true;

			case StageMode.Upgrade:
				SetStageMode(StageMode.CharacterBrief);
				return true;

			default:
				Debug.LogError("need to implement this mode, "+stageMode.ToString());
				return false;
		}
	}

	#endregion



	#region StageMode

    /// <summary>
    /// Current mode; written by SetStageMode and reset by OnReskinModeClose, and read by OnEnable
    /// and OnBack.
    /// </summary>
    StageMode stageMode;

	/// <summary>
	/// Single place that changes the mode. It is ignored while a game start runs, so OnEnable's
	/// reapply does nothing during that time.
	/// </summary>
	private void SetStageMode(StageMode stageMode)
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

		// Stored before the switch so the open and close calls below see the new mode.
		this.stageMode = stageMode;

		switch(stageMode)
		{
			// Closing both modes lets a return to the brief mode come from either the upgrade or
			// the reskin mode.
			case StageMode.CharacterBrief:
                OnUpgradeModeClose();
				OnReskinModeClose();
				break;

			case StageMode.Reskin:
				OnReskinModeOpen ();
				break;

			case StageMode.Upgrade:
				OnUpgradeModeOpen();
				break;

			default:
				Debug.LogError("need to implement this mode, "+stageMode.ToString());
				break;
		}
	}

	/// <summary>
	/// Resets the orbit camera target, hides the upgrade panel and its buttons, and restores the
	/// Stage bottom buttons.
	/// </summary>
	public void OnUpgradeModeClose()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }
		DragMouseOrbit.Instance.ResetTarget ();
		StageController.Instance.HideUpgradePanel ();
		UpgradeController.Instance.HideAllButtons ();

        ShowBottomButtons(Const.BottomButtonType.Stage);
	}

	/// <summary>
	/// Hides the reskin panel and puts back the fighter's selected material, removing any previewed
	/// skin.
	/// </summary>
	public void OnReskinModeClose()
	{
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }
		StageController.Instance.ShowReskinPanel (false);
		// Sets the mode here too, so a direct call leaves stageMode matching what is shown.
		stageMode = StageMode.CharacterBrief;
		// reapply original skin
		if(AvatarSwitcherStage.Instance) {
			Fighter player = AvatarSwitcherStage.Instance.Player;
			// The material is reapplied only when the fighter has a MaterialChanger.
			if(player.GetComponent<MaterialChanger>())
				player.GetComponent<MaterialChanger> ().ApplySelectedMaterial ();
		}

    }

    /// <summary>
    /// Shows the upgrade panel and switches the bottom row to the Upgrade buttons; it passes false
    /// to the upgrade popup call.
    /// </summary>
    private void OnUpgradeModeOpen()
    {
        StageController.Instance.ShowUpgradePanel();
		UpgradeController.Instance.ShowUpgradePopup (false);
        ShowBottomButtons(Const.BottomButtonType.Upgrade);
    }


	
	#endregion

	#region Ui-Bottom-Buttons

    /// <summary>
    /// Shows only the collected bottom buttons whose type matches, hides the rest, then re-aligns
    /// the scroll grid.
    /// </summary>
    private void ShowBottomButtons(Const.BottomButtonType btnType)
    {
        // The matches are picked before the loop below hides everything, so they are shown again
        // afterwards.
        List<UIBottomButton> activeUiButtonList = _bottomButtonsList.FindAll(i => i.type == btnType);

        for (int i = 0; i < _bottomButtonsList.Count; ++i)
            _bottomButtonsList[i].gameObject.SetActive(false);

        for (int i = 0; i < activeUiButtonList.Count; ++i)
            activeUiButtonList[i].gameObject.SetActive(true);


        // Re-aligns after the visible set changes, so the layout follows the buttons now shown.
        StageController.Instance.ScrollViewGrid.GetComponent<UIScrollViewShifter>().AlignButtons();
    }

	#endregion

	#region Reskin

	/// <summary>
	/// Logs entry to reskin mode and shows the reskin panel.
	/// </summary>
	private void OnReskinModeOpen()
	{
		string eventName = "CharacterSelect-OnReskinModeOpen";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add ("champion",   GlobalVars.Instance.SelectedTBData.champion.ToString());
		eventParams.Add ("RoundId",    GlobalVars.Instance.RoundId.ToString());
		eventParams.Add ("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance().LogEvent(eventName, eventParams);

		StageController.Instance.ShowReskinPanel (true);
	}

	private void OnReskinEquip()
	{
		Painter.Instance.OnPaint(UIScrollViewSelected.Instance.CenteredGO, true);
	}

	/// <summary>
	/// Paints the centred reskin onto the fighter as a preview; the ownership flag passed to
	/// Painter tells it whether the skin is already owned.
	/// </summary>
	public void OnReskinPreview()
	{
		bool isOwned = false;
		MaterialChanger fighterMatChanger = AvatarSwitcherStage.Instance.Player.GetComponent<MaterialChanger>();
		ReskinInfo reskinInfo;
		bool bFound = fighterMatChanger.GetReskinInfoByIcon(UIScrollViewSelected.Instance.CenteredGO.GetComponentInChildren<UITexture>().mainTexture, out reskinInfo);
		// If no reskin matches the centred icon, nothing is painted or logged.
		if(bFound) {
			if (GlobalVars.Instance.IsReskinOwned (AvatarSwitcherStage.Instance.Player.champion, reskinInfo))
				isOwned = true;
			Painter.Instance.OnPaint(UIScrollViewSelected.Instance.CenteredGO, isOwned);

			string eventName = "CharacterSelect-OnReskinPreview";
			Dictionary<string, string> eventParams = new Dictionary<string, string>();
			eventParams.Add ("reskinName", reskinInfo.name);
			eventParams.Add ("champion",   GlobalVars.Instance.SelectedTBData.champion.ToString());
			eventParams.Add ("RoundId",    GlobalVars.Instance.RoundId.ToString());
			eventParams.Add ("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
			FlurryAnalytics.Instance().LogEvent(eventName, eventParams);
		}
	}

    #endregion
}
