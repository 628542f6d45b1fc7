// Stand-in for the Chartboost plug-in: interstitials and the more-apps page are always available; shown interstitials are presented and closed; events come through ChartboostAdAgent on the next frame.
using System;
using UnityEngine;

public class ChartboostAd
{
	public const string Location = "Default";

	static ChartboostAd instance;
	public static ChartboostAd Instance()
	{
		if (instance == null)
			instance = new ChartboostAd();
		return instance;
	}

	public static void Reset()
	{
		instance = null;
	}

	public int interstitialsShown;

	public void LoadMoreAppsAd()
	{
		NativePluginAgent.Post(ChartboostAdAgent.ReceiveMoreApps);
	}

	public void LoadInterstitialAd(bool testMode)
	{
		NativePluginAgent.Post(ChartboostAdAgent.ReceiveInterstitial);
	}

	public void ShowInterstitialAd()
	{
		interstitialsShown++;
		NativePluginAgent.Post(ChartboostAdAgent.ShowInterstitial);
	}
}

public static class ChartboostAdAgent
{
	public static event Action<string> OnReceiveAdMoreApps;
	public static event Action<string, string> OnFailedToReceiveAdMoreApps;
	public static event Action<string> OnPresentScreenMoreApps;
	public static event Action<string> OnDismissScreenMoreApps;
	public static event Action<string> OnReceiveAdInterstitial;
	public static event Action<string, string> OnFailedToReceiveAdInterstitial;
	public static event Action<string> OnPresentScreenInterstitial;
	public static event Action<string> OnDismissScreenInterstitial;
	public static event Action<string> OnAdMoreAppsClicked;
	public static event Action<string> OnAdInterstitialClicked;
	public static event Action<string> OnReceiveAdRewardedVideo;
	public static event Action<string, string> OnFailedToReceiveAdRewardedVideo;
	public static event Action<string> OnPresentScreenRewardedVideo;
	public static event Action<string> OnDismissScreenRewardedVideo;
	public static event Action<string, int> OnAdRewardedVideoCompleted;
	public static event Action<string> OnAdRewardedVideoClicked;

	static GameObject retained;

	public static void RetainGameObject(ref bool instanceFound, GameObject go)
	{
		NativePluginAgent.Retain(ref instanceFound, ref retained, go);
	}

	internal static void ReceiveMoreApps()
	{
		if (OnReceiveAdMoreApps != null) OnReceiveAdMoreApps(ChartboostAd.Location);
	}

	internal static void ReceiveInterstitial()
	{
		if (OnReceiveAdInterstitial != null) OnReceiveAdInterstitial(ChartboostAd.Location);
	}

	/// <summary>
	/// The interstitial is presented and dismissed in the same call, with no delay while it is on
	/// screen. No click, more-apps present or dismiss, or rewarded-video events are ever raised by
	/// this stub.
	/// </summary>
	internal static void ShowInterstitial()
	{
		if (OnPresentScreenInterstitial != null) OnPresentScreenInterstitial(ChartboostAd.Location);
		if (OnDismissScreenInterstitial != null) OnDismissScreenInterstitial(ChartboostAd.Location);
	}
}
