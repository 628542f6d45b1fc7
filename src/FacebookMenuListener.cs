using System.Collections;
using UnityEngine;

public class FacebookMenuListener : MonoBehaviour
{
	/// <summary>
	/// Starts at 3 and is raised on each logged-out entry to the progression map, so the pre-round
	/// prompt flag first turns on at the second entry (3→4, 4→5) and then on every fifth entry
	/// after the reset to 0. Logout puts it back to 3.
	/// </summary>
	private int preRoundCountNotLoggedIn = 3;
	/// <summary>
	/// Starts at 1 and is raised on each logged-out result screen that did not offer benefits, so
	/// the post-round prompt first shows at the fourth such screen (1→5) and then at every fifth
	/// after the reset to 0. Logout puts it back to 1.
	/// </summary>
	private int postRoundCountNotLoggedIn = 1;
	/// <summary>
	/// Only while this is true does the logout test button follow the logout state, here and after
	/// a successful login.
	/// </summary>
	private bool bTmpUseFacebookLogout = false;

	/// <summary>
	/// Logged-out wins. Each tenth win offers benefits and resets this to 0, but only while fewer
	/// than three offers have been made. After the third offer this keeps growing past 10, so the
	/// equality check no longer matches.
	/// </summary>
	private int winsCount = 0;
	private int fbBenefitsCounts = 0;
	/// <summary>
	/// Set on map entry by the pre-round counter, or from outside through SetCanShowPreLoginFB.
	/// Read back through GetCanShowPreLoginFB. Logout clears it.
	/// </summary>
	private bool bCanShowPreLoginFB = false;

	/// <summary>
	/// Number of retries already made by OpenPopUpInboxRequest. It is reset only when requests are
	/// found.
	/// </summary>
	private int showPopUpInboxCounter = 0;

	/// <summary>
	/// Loaded from save data in Awake and saved as true after the first successful login. It picks
	/// which login button is shown and whether a login grants the gift or goes straight to invites.
	/// </summary>
	private bool bFacebookFirstConnection = false;

	/// <summary>
	/// True while TryToShowFacebookInvites is waiting for friend lists. OnFacebookInviteHelpPressed
	/// checks it so that presses do not stack coroutines.
	/// </summary>
	private bool bOpeningHelpInvite = false;
	/// <summary>
	/// Copied from bUseReward only when the invite panel actually opens. It is consumed once by
	/// TryToShowFacebookClaimReward3Diamonds.
	/// </summary>
	private bool bUseRewardOnFacebookInvite = false;

	/// <summary>
	/// The serialized objects below are switched with SetActive without null checks, so the ones
	/// used must be assigned in the inspector.
	/// </summary>
	[SerializeField] private GameObject _facebookBtn;
	public GameObject FacebookBtn { get { return _facebookBtn; } }

	[SerializeField] private GameObject _facebookLogoutBtn;
	public GameObject FacebookLogoutBtn { get { return _facebookLogoutBtn; } }

	[SerializeField] private GameObject _facebookLogoutTestBtn;
	public GameObject FacebookLogoutTestBtn { get { return _facebookLogoutTestBtn; } }

	[SerializeField] private GameObject _facebookHelpInviteBtn_a;
	public GameObject FacebookHelpInviteBtn_a { get { return _facebookHelpInviteBtn_a; } }

	[SerializeField] private GameObject _facebookHelpInviteBtn_b;
	public GameObject FacebookHelpInviteBtn_b { get { return _facebookHelpInviteBtn_b; } }

	[SerializeField] private GameObject _facebookStatusConnecting;
	public GameObject FacebookStatusConnecting { get { return _facebookStatusConnecting; } }

	[SerializeField] private GameObject _facebookStatusSuccess;
	public GameObject FacebookStatusSuccess { get { return _facebookStatusSuccess; } }

	[SerializeField] private GameObject _facebookStatusFail;
	public GameObject FacebookStatusFail { get { return _facebookStatusFail; } }

	[SerializeField] private GameObject _facebookIncentivizedBtn;
	public GameObject FacebookIncentivizedBtn { get { return _facebookIncentivizedBtn; } }

	[SerializeField] private GameObject _facebookLoginAltBtn;
	public GameObject FacebookLoginAltBtn { get { return _facebookLoginAltBtn; } }

	[SerializeField] private GameObject _facebookGift;
	public GameObject FacebookGift { get { return _facebookGift; } }

	[SerializeField] private GameObject _facebookGift3Diamonds;
	public GameObject FacebookGift3Diamonds { get { return _facebookGift3Diamonds; } }

	[SerializeField] private GameObject _facebookBenefits;
	public GameObject FacebookBenefits { get { return _facebookBenefits; } }

	[SerializeField] private GameObject _facebookNotSigned_Pre;
	public GameObject FacebookNotSigned_Pre { get { return _facebookNotSigned_Pre; } }

	[SerializeField] private GameObject _facebookNotSigned_Post;
	public GameObject FacebookNotSigned_Post { get { return _facebookNotSigned_Post; } }

	[SerializeField] private GameObject _facebookInviteHelp;
	public GameObject FacebookInviteHelp { get { return _facebookInviteHelp; } }

	[SerializeField] private GameObject _facebookLBPopUp;
	public GameObject FacebookLBPopUp { get { return _facebookLBPopUp; } }

	[SerializeField] private GameObject _facebookInbox;
	public GameObject FacebookInbox { get { return _facebookInbox; } }

	[SerializeField] private GameObject _facebookFriendsNodeRef;
	public GameObject FacebookFriendsNodeRef { get { return _facebookFriendsNodeRef; } }

	/// <summary>
	/// Optional. When it is set, its MaterialChanger must hold at least four reskins, because the
	/// claim reward reads index 3.
	/// </summary>
	public GameObject fighterAztec;

	/// <summary>
	/// Both cards are optional and null-checked in ReplacePlayerCard.
	/// </summary>
	public GameObject playerCardGO;
	public GameObject facebookCardGO;

	/* Singleton */
	private static FacebookMenuListener _instance;
	/// <summary>
	/// Assigned in Awake and null before it. A later Awake of another instance replaces it.
	/// </summary>
	public static FacebookMenuListener Instance { get { return _instance; } }

	/// <summary>
	/// OnFacebookLogin assigns all four delegates together. They are invoked without null checks,
	/// so a login must have been started before any status callback or popup button reaches them.
	/// </summary>
	private delegate void OnFacebookLoginCallbackDelegate(bool bSuccess);
	private OnFacebookLoginCallbackDelegate myOnFacebookLoginCallbackDelegate;

	private delegate void OnFacebookRetryLoginDelegate();
	private OnFacebookRetryLoginDelegate myOnFacebookRetryLoginDelegate;

	private delegate void OnFacebookStatusCloseFailDelegate();
	private OnFacebookStatusCloseFailDelegate myOnFacebookStatusCloseFailDelegate;

	private delegate void OnFacebookStatusAcceptDelegate();
	private OnFacebookStatusAcceptDelegate myOnFacebookStatusAcceptDelegate;

	void Awake()
	{
		// Set before any other step so that callbacks raised during the status request can reach
		// this instance.
		_instance = this;

		if (FacebookMgr.Instance == null)
		{
			// Without a manager every Facebook button is hidden, and the saved first-connection
			// flag is not read.
			SetStateAllFacebookButtons(false, false);
		}
		else
		{
			bFacebookFirstConnection = FacebookSaveData.Instance.GetFacebookFirstConnection();
			AlternativeFacebookInit();
		}
	}

	private void AlternativeFacebookInit()
	{
		FacebookMgr.Instance.AskForFacebookLoginStatus();
	}

	/* Start functions */
	public void CheckFacebookInitOnMenuListener(bool bFacebookEnabled)
	{
		// Logged in hides the login buttons and shows logout and help/invite; logged out does the
		// reverse. A logged-in answer also marks first connection in memory only, without saving
		// it.
		SetStateAllFacebookButtons(!bFacebookEnabled, bFacebookEnabled);
		if (bFacebookEnabled) { bFacebookFirstConnection = true; }
	}

	/// <summary>
	/// Showing the login side turns on only one of the alternative and incentivized buttons and
	/// leaves the other as it was. Hiding the login side turns both off. Help/invite buttons always
	/// mirror the logout state.
	/// </summary>
	private void SetStateAllFacebookButtons(bool bLoginEnabled, bool bLogoutEnabled)
	{
		_facebookBtn.SetActive(bLoginEnabled);
		if (!bLoginEnabled)
		{
			_facebookLoginAltBtn.SetActive(false);
			_facebookIncentivizedBtn.SetActive(false);
		}
		else if (bFacebookFirstConnection)
		{
			_facebookLoginAltBtn.SetActive(true);
		}
		else
		{
			_facebookIncentivizedBtn.SetActive(true);
		}

		_facebookLogoutBtn.SetActive(bLogoutEnabled);

		if (bTmpUseFacebookLogout)
		{
			_facebookLogoutTestBtn.SetActive(bLogoutEnabled);
		}

		_facebookHelpInviteBtn_a.SetActive(bLogoutEnabled);
		_facebookHelpInviteBtn_b.SetActive(bLogoutEnabled);
	}

	public IEnumerator OpenPopUpInboxRequest()
	{
		// Gives the manager two seconds to fill its request queue before checking.
		yield return new WaitForSeconds(2.0f);

		/* Retry a few times while there are no requests yet */
		if (FacebookMgr.Instance.enqueueFacebookRequests == null ||
			FacebookMgr.Instance.enqueueFacebookRequests.Count <= 0)
		{
			// The counter values 0 to 3 allow four restarts, so there are up to five checks spread
			// over about ten seconds. Once the counter reaches 4 it is not reset unless requests
			// arrive, so later calls check only once.
			if (showPopUpInboxCounter <= 3)
			{
				showPopUpInboxCounter++;
				// A new coroutine replaces this one, which then ends through yield break.
				StartCoroutine(OpenPopUpInboxRequest());
				yield break;
			}
		}

		if (FacebookMgr.Instance.enqueueFacebookRequests != null &&
			FacebookMgr.Instance.enqueueFacebookRequests.Count > 0)
		{
			// Reset only on success, so the next call gets the full set of retries again.
			showPopUpInboxCounter = 0;
			_facebookInbox.SetActive(true);
		}
	}

	private void DumpRoundsData()
	{
	}

	/* Callbacks */
	//----------------------------------------------------------------------------------------------
	public void OnEnterProgressionMap()
	{
		// Profile pictures may be drawn from this point on, whether or not the player is logged
		// in.
		FacebookMgr.Instance.bCanDrawProfilePics = true;

		if (FacebookMgr.Instance.GetFacebookLoginStatus())
		{
			GetScoresFromFacebookLeaderboard();
		}

		if (FacebookMgr.Instance.GetFacebookLoginStatus())
		{
			ReplacePlayerCard(true);
		}
		else
		{
			// Example: a count of 4 becomes 5, the flag is set and the count drops to 0. The next
			// entries go to 1–4 and clear the flag each time.
			preRoundCountNotLoggedIn++;
			if (preRoundCountNotLoggedIn == 5)
			{
				bCanShowPreLoginFB = true;
				preRoundCountNotLoggedIn = 0;
			}
			else
			{
				bCanShowPreLoginFB = false;
			}
		}
	}

	public void SetCanShowPreLoginFB(bool bValue)
	{
		bCanShowPreLoginFB = bValue;
	}

	public bool GetCanShowPreLoginFB()
	{
		return bCanShowPreLoginFB;
	}

	public void OnEventStationPressed()
	{
		if (FacebookMgr.Instance.GetFacebookLoginStatus())
		{
			_facebookLBPopUp.SetActive(true);
		}
	}

	public void OnEnterResultScreens(bool bImWinner)
	{
		bool bFacebookBenefit = false;

		// Only wins while logged out count toward the benefits offer.
		if ((bImWinner) && (!FacebookMgr.Instance.GetFacebookLoginStatus()))
		{
			winsCount++;
			if ((winsCount == 10) && (fbBenefitsCounts < 3))
			{
				winsCount = 0;

				/* FirstTime will be handle differently */
				if (!bFacebookFirstConnection)
				{
					_facebookBenefits.SetActive(true);
				}

				fbBenefitsCounts++;
				bFacebookBenefit = true;
			}
		}

		// A round that used up a benefits offer does not advance the not-signed counter.
		if ((!FacebookMgr.Instance.GetFacebookLoginStatus()) && (!bFacebookBenefit))
		{
			// Example: starting at 1, the fourth logged-out non-benefit result screen reaches 5
			// and shows the post-round prompt.
			postRoundCountNotLoggedIn++;

			if (postRoundCountNotLoggedIn == 5)
			{
				TryShowFacebookNotSignedOnResultScreens(bImWinner);
				postRoundCountNotLoggedIn = 0;
			}
		}
	}

	public void TryShowFacebookNotSignedOnProgressionMap()
	{
		_facebookNotSigned_Pre.SetActive(true);
		// The arguments false, false pick the pre-round title, and zero stars are shown because no
		// round has been completed yet.
		FacebookNotSignedUIDynamicTitle.Instance.SetDynamicTitle(false, false);
		FacebookNotSignedStarsController.Instance.SetStars(0);
		FacebookNotSignedController.Instance.SetDynamicPointOnFace();
	}

	private void TryShowFacebookNotSignedOnResultScreens(bool bWin)
	{
		// The stars shown are the saved stars of the last round played.
		int roundCompleted = Game.Instance.LastRoundId;
		int stars = GlobalVars.Instance.GetStars(roundCompleted);

		_facebookNotSigned_Post.SetActive(true);
		FacebookNotSignedUIDynamicTitle.Instance.SetDynamicTitle(true, bWin);
		FacebookNotSignedStarsController.Instance.SetStars(stars);
	}

	/*----------------------------------------------------------------------------------------------
	 *	Facebook login
	 *----------------------------------------------------------------------------------------------*/
	public void OnFacebookLogin()
	{
		// The delegates route the generic login result, retry, fail-close and success-accept
		// buttons back into this login flow.
		myOnFacebookLoginCallbackDelegate = OnFacebookLoginCallback;
		myOnFacebookRetryLoginDelegate = OnFacebookLogin;
		myOnFacebookStatusCloseFailDelegate = OnFacebookLoginFailPostCallBack;
		myOnFacebookStatusAcceptDelegate = OnFacebookLoginSuccessPostCallBack;

		FacebookMgr.Instance.CallLoginOnFacebook();

		ShowFacebookStatusConnecting();

		// The buttons are switched to the logged-in state before the result arrives. A failure
		// restores them once the fail popup is closed.
		SetStateAllFacebookButtons(false, true);
	}

	private void OnFacebookLoginCallback(bool bSuccess)
	{
		// A failure does nothing here; the fail popup shown by the generic callback handles it.
		if (bSuccess)
		{
			if (bTmpUseFacebookLogout)
			{
				_facebookLogoutTestBtn.SetActive(true);
			}

			GetScoresFromFacebookLeaderboard();
		}
	}

	public void OnFacebookLoginFailPostCallBack()
	{
		/* Change again this, if bad login */
		SetStateAllFacebookButtons(true, false);
	}

	public void OnFacebookLoginSuccessPostCallBack()
	{
		ReplacePlayerCard(true);

		// The first successful login grants the gift instead of opening invites. Claiming the gift
		// (OnFacebookClaimReward) then runs the same friends-and-invites step used here for later
		// logins.
		if (!bFacebookFirstConnection)
		{
			bFacebookFirstConnection = true;
			FacebookSaveData.Instance.SetFacebookFirstConnection(true);

			_facebookGift.SetActive(true);
		}
		else
		{
			FacebookMgr.Instance.RetrieveFriendsAndFillListBackEnd();
			StartCoroutine(TryToShowFacebookInvites(true, false));
		}
	}

	private void ShowFacebookStatusConnecting()
	{
		_facebookStatusConnecting.SetActive(true);

		// Hides a fail popup still open from an earlier attempt when Retry starts a new one.
		if (_facebookStatusFail.activeSelf)
		{
			_facebookStatusFail.SetActive(false);
		}
	}

	private void ShowFacebookStatusConnectingCallback(bool bSuccess)
	{
		if (bSuccess)
		{
			_facebookStatusConnecting.SetActive(false);
			_facebookStatusSuccess.SetActive(true);
		}
		else
		{
			_facebookStatusConnecting.SetActive(false);
			_facebookStatusFail.SetActive(true);
		}
	}

	/// <summary>
	/// Counts only the success and fail popups. The connecting popup does not count.
	/// </summary>
	public bool IsShowingPopup()
	{
		if (_facebookStatusSuccess.activeInHierarchy) { return true; }
		if (_facebookStatusFail.activeInHierarchy) { return true; }

		return false;
	}

	/// <summary>
	/// Back acts like the popup's own button, so the same login delegates run.
	/// </summary>
	public void OnBack()
	{
		if (_facebookStatusSuccess.activeInHierarchy)
		{
			OnFacebookStatusAcceptSuccess();
		}
		else if (_facebookStatusFail.activeInHierarchy)
		{
			OnFacebookStatusCloseFail();
		}
	}

	public void OnFacebookStatusAcceptSuccess()
	{
		// The popup is hidden before the delegate runs, so the success handler can open other
		// popups on top of it.
		_facebookStatusSuccess.SetActive(false);

		/* Success always have a NORMAL callback */
		myOnFacebookStatusAcceptDelegate();
	}

	public void OnFacebookStatusRetryFail()
	{
		// Re-enters OnFacebookLogin, which rewires the delegates, starts a new login and hides the
		// fail popup.
		myOnFacebookRetryLoginDelegate();
	}

	public void OnFacebookLogoutCallback()
	{
		// Counters return to their start values, so the prompt schedule begins again as on a fresh
		// session.
		SetStateAllFacebookButtons(true, false);

		winsCount = 0;
		fbBenefitsCounts = 0;
		preRoundCountNotLoggedIn = 3;
		postRoundCountNotLoggedIn = 1;
		bCanShowPreLoginFB = false;

		FacebookMgr.Instance.CleanAllFacesOnProgressionMap();

		ReplacePlayerCard(false);
	}

	public void OnFacebookLoginGenericCallback(bool bSuccess)
	{
		// The login delegate runs before the result popup is swapped in, so on success the score
		// fetch is requested first.
		myOnFacebookLoginCallbackDelegate(bSuccess);
		ShowFacebookStatusConnectingCallback(bSuccess);
	}

	public void OnFacebookStatusCloseFail()
	{
		_facebookStatusFail.SetActive(false);

		/* Fail always has a NORMAL callback */
		myOnFacebookStatusCloseFailDelegate();
	}

	public void OnFacebookStatusCloseConnecting()
	{
		// Closing the connecting popup cancels by logging out and restoring the logged-out
		// buttons.
		_facebookStatusConnecting.SetActive(false);
		OnFacebookLogout();
		SetStateAllFacebookButtons(true, false);
	}

	public void OnFacebookLogout()
	{
		FacebookMgr.Instance.CallLogoutOnFacebook();
	}

	/// <summary>
	/// true shows the Facebook card in place of the player card; false restores the player card.
	/// </summary>
	private void ReplacePlayerCard(bool bValue)
	{
		if (playerCardGO != null)
		{
			// When signed in the Facebook card takes the player card's place.
			playerCardGO.SetActive(!bValue);
		}

		if (facebookCardGO != null)
		{
			facebookCardGO.SetActive(bValue);
		}
	}

	public void OnFacebookClaimReward()
	{
		// The gift adds 10 diamonds and, when the fighter is set, the reskin at index 3.
		GlobalVars.Instance.CreditBalance(Const.CurrencyType.Diamonds, 10);

		if (fighterAztec != null)
		{
			MaterialChanger materialChanger = fighterAztec.GetComponent<MaterialChanger>();
			GlobalVars.Instance.BuyReskin(Const.Champion.Aztec, materialChanger.reskins[3]);
		}

		_facebookGift.SetActive(false);

		// Requests the friend lists that TryToShowFacebookInvites then polls for.
		FacebookMgr.Instance.RetrieveFriendsAndFillListBackEnd();
		StartCoroutine(TryToShowFacebookInvites(true, false));
	}

	public void OnFacebookBenefitsLogin()
	{
		_facebookBenefits.SetActive(false);
		OnFacebookLogin();
	}

	public void OnFacebookBenefitsDecline()
	{
		_facebookBenefits.SetActive(false);
	}

	public void OnFacebookNotSignedLogin_Pre()
	{
		_facebookNotSigned_Pre.SetActive(false);
		OnFacebookLogin();
	}

	public void OnFacebookNotSignedCancel_Pre()
	{
		_facebookNotSigned_Pre.SetActive(false);
	}

	public void OnFacebookNotSignedPlay_Pre()
	{
		_facebookNotSigned_Pre.SetActive(false);
		EventSelectListener.Instance.StartEvent();
	}

	public void OnFacebookNotSignedLogin_Post()
	{
		_facebookNotSigned_Post.SetActive(false);
		OnFacebookLogin();
	}

	public void OnFacebookNotSignedCancel_Post()
	{
		_facebookNotSigned_Post.SetActive(false);
	}

	public void OnFacebookNotSignedNext_Post()
	{
		_facebookNotSigned_Post.SetActive(false);
	}

	private void GetScoresFromFacebookLeaderboard()
	{
		FacebookMgr.Instance.GetScoresFromFacebook();
	}

	public void OnFacebookFriendNodePressed()
	{
	}

	/* On play */
	private bool FriendInvitesListValid()
	{
		// Valid only when the manager's invite list exists and holds at least one friend.
		if ((FacebookMgr.Instance.friendsToInviteList != null) && (FacebookMgr.Instance.friendsToInviteList.Count > 0))
		{
			return true;
		}

		return false;
	}

	private bool FriendHelpListValid()
	{
		if ((FacebookMgr.Instance.friendsToHelpList != null) && (FacebookMgr.Instance.friendsToHelpList.Count > 0))
		{
			return true;
		}

		return false;
	}

	public IEnumerator TryToShowFacebookInvites(bool bInvite, bool bUseReward)
	{
		/* Stating */
		bOpeningHelpInvite = true;

		/* Let the friends lists arrive */
		for (int i = 0; (i < 10) && ((!FriendInvitesListValid()) || (!FriendHelpListValid())); i++)
		{
			// Polls at most ten times, 0.5 seconds apart (about five seconds), and stops early
			// once both lists hold entries.
			yield return new WaitForSeconds(0.5f);
		}

		/* Invite */
		bool fListValid = FriendInvitesListValid();
		/* Help */
		bool fHelpListValid = FriendHelpListValid();

		/* Check values */
		if ((!fListValid) || (!fHelpListValid))
		{
			// Both lists must be non-empty. Otherwise nothing opens and the reward request passed
			// in is dropped.
			bOpeningHelpInvite = false;
		}
		/* Feeling good */
		else
		{
			// Cleared before the panel opens, so a new request is accepted as soon as the panel is
			// up.
			bOpeningHelpInvite = false;

			_facebookInviteHelp.SetActive(true);

			/* Init lists, for calling this method too */
			FacebookInviteHelpController.Instance.OnBtnHelpFriendsPressed();

			/* Rewards */
			bUseRewardOnFacebookInvite = bUseReward;
		}

		yield break;
	}

	/* Event Screen */
	public void OnFacebookInviteHelpSend()
	{
		_facebookInviteHelp.SetActive(false);
		FacebookInviteHelpController.Instance.OnSendPressed();
	}

	public void OnFacebookInviteHelpClose()
	{
		_facebookInviteHelp.SetActive(false);
	}

	/* Popup LB*/
	public void OnFacebookLBPopUpClose()
	{
		_facebookLBPopUp.SetActive(false);
	}

	public void OnFacebookLBPopUpPlay()
	{
		_facebookLBPopUp.SetActive(false);
		EventSelectListener.Instance.OnPlay();
	}

	/* Popup Facebook Inbox */
	public void OpenFacebookInboxPopUp()
	{
		_facebookInbox.SetActive(true);
	}

	public void OnFacebookInboxPopUpClose()
	{
		_facebookInbox.SetActive(false);
	}

	/// <summary>
	/// Only this entry point checks the flag; the other starters do not.
	/// </summary>
	public void OnFacebookInviteHelpPressed()
	{
		/* Avoid multi-request */
		if (bOpeningHelpInvite) { return; }
		StartCoroutine(TryToShowFacebookInvites(true, false));
	}

	/* Press input on BONUS */
	public void OnResetFacebookLB()
	{
	}

	public void ShowFacebookHelp()
	{
		StartCoroutine(TryToShowFacebookInvites(false, false));
	}

	public void OnFacebookRecommend()
	{
		StartCoroutine(TryToShowFacebookInvites(true, true));
	}

	public void TryToShowFacebookClaimReward3Diamonds()
	{
		// One-shot: the flag is cleared before the popup is shown, so one invite gives at most one
		// reward popup.
		if (bUseRewardOnFacebookInvite)
		{
			bUseRewardOnFacebookInvite = false;
			_facebookGift3Diamonds.SetActive(true);
		}
	}

	public void OnFacebookClaimReward3Diamonds()
	{
		GlobalVars.Instance.CreditBalance(Const.CurrencyType.Diamonds, 3);
		// Stores the current time as the last Facebook post time along with the 3-diamond credit.
		GlobalVars.Instance.FBPostLastTime = GlobalVars.Instance.CurrentTime;
		_facebookGift3Diamonds.SetActive(false);

		/* Avoid showing the energy banner twice */
		if (EnergyBannerListener.Instance.GetFreeEnergyScreen.activeInHierarchy)
		{
			EnergyBannerListener.Instance.GetFreeEnergyScreen.SetActive(false);
		}
	}
}

/// <summary>
/// Marked serializable so Unity can serialize its public fields.
/// </summary>
[System.Serializable]
public class FriendScore
{
	/* Mandatories */
	public string userId;
	public string userName;
	public int round;
	public int score;
	/// <summary>
	/// Stored as an int, not a bool.
	/// </summary>
	public int bIsFake;

	/* Info */
	public bool bOwnData;
	public int rankPos;
}

/* Specific data */
public class FriendUrlPic
{
	/// <summary>
	/// Both strings default to empty rather than null.
	/// </summary>
	public string userId = string.Empty;
	public string userPicUrl = string.Empty;
}
