// Stand-in for the AdMob plug-in: interstitials are always available and, when shown, are presented and closed; events come through AdmobAdAgent on the next frame.
using System;
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance;
	public static AdmobAd Instance()
	{
		if (instance == null)
			instance = new AdmobAd();
		return instance;
	}

	public static void Reset()
	{
		instance = null;
	}

	public int interstitialsShown;

	public void LoadInterstitialAd(bool testMode)
	{
		NativePluginAgent.Post(AdmobAdAgent.ReceiveInterstitial);
	}

	public void ShowInterstitialAd()
	{
		interstitialsShown++;
		NativePluginAgent.Post(AdmobAdAgent.ShowInterstitial);
	}
}

public static class AdmobAdAgent
{
	public static event Action OnReceiveAd;
	public static event Action<string> OnFailedToReceiveAd;
	public static event Action OnPresentScreen;
	public static event Action OnDismissScreen;
	public static event Action OnLeaveApplication;
	public static event Action OnReceiveAdInterstitial;
	public static event Action<string> OnFailedToReceiveAdInterstitial;
	public static event Action OnPresentScreenInterstitial;
	public static event Action OnDismissScreenInterstitial;
	public static event Action OnLeaveApplicationInterstitial;
	public static event Action OnAdShown;
	public static event Action OnAdHidden;

	static GameObject retained;

	// Keeps the first listener object alive across scenes; later copies are destroyed.
	public static void RetainGameObject(ref bool instanceFound, GameObject go)
	{
		NativePluginAgent.Retain(ref instanceFound, ref retained, go);
	}

	internal static void ReceiveInterstitial()
	{
		if (OnReceiveAdInterstitial != null) OnReceiveAdInterstitial();
	}

	internal static void ShowInterstitial()
	{
		if (OnPresentScreenInterstitial != null) OnPresentScreenInterstitial();
		if (OnAdShown != null) OnAdShown();
		if (OnDismissScreenInterstitial != null) OnDismissScreenInterstitial();
		if (OnAdHidden != null) OnAdHidden();
	}
}
