/*
 * Connects a scene object to the Chartboost agent's static events for more-apps pages,
 * interstitials, clicks and rewarded videos. It subscribes on enable and unsubscribes the same set
 * on disable. Each handler receives the location string the event carries and logs it only when
 * debug is set. Four handlers also keep AdMgr's state in line: showing and dismissing the
 * more-apps page sets and clears ShowingCrossPromo, and receiving or failing to receive an
 * interstitial sets and clears HasInterstitial.
 */
using UnityEngine;

// -- Chartboost Sample Ad listener
public class ChartboostAdListener: MonoBehaviour
{
    /// <summary>
    /// Gates only the Debug.Log calls; the AdMgr flag updates in the more-apps and interstitial
    /// handlers run either way.
    /// </summary>
    public bool debug = false;

    /// <summary>
    /// Shared by every ChartboostAdListener through static storage and handed to RetainGameObject
    /// by ref, so that method can read and update one value for all instances.
    /// </summary>
    private static bool _instanceFound = false;

    void Awake()
    {
        ChartboostAdAgent.RetainGameObject(ref _instanceFound, this.gameObject);
        ChartboostAd.Instance();
    }	

	/// <summary>
	/// Each handler's parameters match the delegate of the event it is added to: one location
	/// string, a location and an error, or a location and an integer reward for a completed video.
	/// </summary>
	private void OnEnable()
	{
		// More Apps Page Ads
		ChartboostAdAgent.OnReceiveAdMoreApps += OnReceiveAdMoreApps;
		ChartboostAdAgent.OnFailedToReceiveAdMoreApps += OnFailedToReceiveAdMoreApps;
		ChartboostAdAgent.OnPresentScreenMoreApps += OnPresentScreenMoreApps;
		ChartboostAdAgent.OnDismissScreenMoreApps += OnDismissScreenMoreApps;
		
		// Interstitial Ads
		ChartboostAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
		ChartboostAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
		ChartboostAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
		ChartboostAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
		
		// Click Events
		ChartboostAdAgent.OnAdMoreAppsClicked += OnAdMoreAppsClicked;
		ChartboostAdAgent.OnAdInterstitialClicked += OnAdInterstitialClicked;
		
		// Rewarded Videos
		ChartboostAdAgent.OnReceiveAdRewardedVideo += OnReceiveAdRewardedVideo;
		ChartboostAdAgent.OnFailedToReceiveAdRewardedVideo += OnFailedToReceiveAdRewardedVideo;
		ChartboostAdAgent.OnPresentScreenRewardedVideo += OnPresentScreenRewardedVideo;
		ChartboostAdAgent.OnDismissScreenRewardedVideo += OnDismissScreenRewardedVideo;
		ChartboostAdAgent.OnAdRewardedVideoCompleted += OnAdRewardedVideoCompleted;
		ChartboostAdAgent.OnAdRewardedVideoClicked += OnAdRewardedVideoClicked;
	}

	/// <summary>
	/// Mirrors OnEnable line for line; any event added there and not removed here would keep
	/// calling this component after it is disabled.
	/// </summary>
	private void OnDisable()
	{
		// More Apps Page Ads
		ChartboostAdAgent.OnReceiveAdMoreApps -= OnReceiveAdMoreApps;
		ChartboostAdAgent.OnFailedToReceiveAdMoreApps -= OnFailedToReceiveAdMoreApps;
		ChartboostAdAgent.OnPresentScreenMoreApps -= OnPresentScreenMoreApps;
		ChartboostAdAgent.OnDismissScreenMoreApps -= OnDismissScreenMoreApps;
		
		// Interstitial Ads
		ChartboostAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
		ChartboostAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
		ChartboostAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
		ChartboostAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
		
		// Click Events
		ChartboostAdAgent.OnAdMoreAppsClicked -= OnAdMoreAppsClicked;
		ChartboostAdAgent.OnAdInterstitialClicked -= OnAdInterstitialClicked;
		
		// Rewarded Videos
		ChartboostAdAgent.OnReceiveAdRewardedVideo -= OnReceiveAdRewardedVideo;
		ChartboostAdAgent.OnFailedToReceiveAdRewardedVideo -= OnFailedToReceiveAdRewardedVideo;
		ChartboostAdAgent.OnPresentScreenRewardedVideo -= OnPresentScreenRewardedVideo;
		ChartboostAdAgent.OnDismissScreenRewardedVideo -= OnDismissScreenRewardedVideo;
		ChartboostAdAgent.OnAdRewardedVideoCompleted -= OnAdRewardedVideoCompleted;
		ChartboostAdAgent.OnAdRewardedVideoClicked -= OnAdRewardedVideoClicked;
	}

	private void OnReceiveAdMoreApps(string location)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnReceiveAdMoreApps() Fired. Location: " + location);
	}
	private void OnFailedToReceiveAdMoreApps(string location, string err)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnFailedToReceiveAdMoreApps() Fired. Location: " + location  + ", Error: " + err);
	}
	private void OnPresentScreenMoreApps(string location)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnPresentScreenMoreApps() Fired. Location: " + location);

		// AdMgr.ShowingCrossPromo stays true from this event until OnDismissScreenMoreApps runs;
		// if the dismiss event never fires, it stays true.
		AdMgr.ShowingCrossPromo = true;
	}
	private void OnDismissScreenMoreApps(string location)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnDismissScreenMoreApps() Fired. Location: " + location);

		AdMgr.ShowingCrossPromo = false;
	}

	private void OnReceiveAdInterstitial(string location)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnReceiveAdInterstitial() Fired. Location: " + location);

		// HasInterstitial reflects only the latest receive or failure event; presenting or
		// dismissing an interstitial leaves it unchanged.
		AdMgr.HasInterstitial = true;
	}
	private void OnFailedToReceiveAdInterstitial(string location, string err)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Location: " + location  + ", Error: " + err);

		// A failure clears the flag even if an earlier interstitial was received, since the last
		// event wins.
		AdMgr.HasInterstitial = false;
	}
	private void OnPresentScreenInterstitial(string location)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnPresentScreenInterstitial() Fired. Location: " + location);
	}
	private void OnDismissScreenInterstitial(string location)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnDismissScreenInterstitial() Fired. Location: " + location);
	}

	private void OnAdMoreAppsClicked(string location)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnAdMoreAppsClicked() Fired. Location: " + location);
	}
	private void OnAdInterstitialClicked(string location)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnAdInterstitialClicked() Fired. Location: " + location);
	}

	/// <summary>
	/// The rewarded-video handlers below only log; none of them touches AdMgr.
	/// </summary>
	private void OnReceiveAdRewardedVideo(string location)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnReceiveAdRewardedVideo() Fired. Location: " + location);
	}
	private void OnFailedToReceiveAdRewardedVideo(string location, string err)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnFailedToReceiveAdRewardedVideo() Fired. Location: " + location + ", Error: " + err);
	}
	private void OnPresentScreenRewardedVideo(string location)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnPresentScreenRewardedVideo() Fired. Location: " + location);
	}
	private void OnDismissScreenRewardedVideo(string location)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnDismissScreenRewardedVideo() Fired. Location: " + location);
	}
	/// <summary>
	/// The reward value is only logged here; nothing in this listener passes it on to AdMgr.
	/// </summary>
	private void OnAdRewardedVideoCompleted(string location, int reward)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnAdRewardedVideoCompleted() Fired. Location: " + location + ", reward: " + reward);
	}
	private void OnAdRewardedVideoClicked(string location)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnAdRewardedVideoClicked() Fired. Location: " + location);
	}
}
