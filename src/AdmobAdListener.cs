/*
 * Connects a scene object to the Admob agent's static events. On enable it subscribes one handler
 * to each banner, interstitial and show/hide event, and on disable it removes the same set. Every
 * handler writes a log line only when debug is set, and the banner-received handler also asks
 * AdMgr to show the banner. Unity runs Awake before OnEnable, so the agent setup calls happen
 * before any subscription.
 */
using UnityEngine;

// -- Admob Sample Ad listener
public class AdmobAdListener: MonoBehaviour
{
    /// <summary>
    /// When true, each handler logs its event name and any error text through Debug.Log; when false
    /// the handlers stay silent, apart from the banner call in OnReceiveAd.
    /// </summary>
    public bool debug = false;

    /// <summary>
    /// Static, so it is shared by every AdmobAdListener and keeps its value across scene loads; it
    /// is passed by ref so RetainGameObject can read and change it.
    /// </summary>
    private static bool _instanceFound = false;

    void Awake()
    {
        AdmobAdAgent.RetainGameObject(ref _instanceFound, this.gameObject);
        AdmobAd.Instance();
    }	

	private void OnEnable()
	{
		// Banner Ads
		AdmobAdAgent.OnReceiveAd += OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
		AdmobAdAgent.OnPresentScreen += OnPresentScreen;
		AdmobAdAgent.OnDismissScreen += OnDismissScreen;
		AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;

		// Interstitial Ads
		AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
		AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;
		
		// AD Show/Hide (both Banner and Interstitial Ads)
		AdmobAdAgent.OnAdShown += OnAdShown;
		AdmobAdAgent.OnAdHidden += OnAdHidden;
	}

	/// <summary>
	/// Removes exactly the handlers added in OnEnable; a handler left on a static event would keep
	/// this component reachable and still be called after it is disabled.
	/// </summary>
	private void OnDisable()
	{
		// Banner Ads
		AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
		AdmobAdAgent.OnPresentScreen -= OnPresentScreen;
		AdmobAdAgent.OnDismissScreen -= OnDismissScreen;
		AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;

		// Interstitial Ads
		AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
		AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;
		
		// AD Show/Hide (both Banner and Interstitial Ads)
		AdmobAdAgent.OnAdShown -= OnAdShown;
		AdmobAdAgent.OnAdHidden -= OnAdHidden;
	}

	private void OnReceiveAd()
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnReceiveAd() Fired.");
		// Runs whether or not debug is set, so each received banner asks AdMgr to show it.
		AdMgr.ShowBannerAd();
	}
	private void OnFailedToReceiveAd(string err)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnFailedToReceiveAd() Fired. Error: " + err);
	}
	private void OnPresentScreen()
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnPresentScreen() Fired.");
	}
	private void OnDismissScreen()
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnDismissScreen() Fired.");
	}
	private void OnLeaveApplication()
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnLeaveApplication() Fired.");
	}
	private void OnReceiveAdInterstitial()
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnReceiveAdInterstitial() Fired.");
	}
	private void OnFailedToReceiveAdInterstitial(string err)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);
	}
	private void OnPresentScreenInterstitial()
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnPresentScreenInterstitial() Fired.");
	}
	private void OnDismissScreenInterstitial()
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnDismissScreenInterstitial() Fired.");
	}
	private void OnLeaveApplicationInterstitial()
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnLeaveApplicationInterstitial() Fired.");
	}
	private void OnAdShown()
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnAdShown() Fired.");
	}
	private void OnAdHidden()
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnAdHidden() Fired.");
	}	
}
