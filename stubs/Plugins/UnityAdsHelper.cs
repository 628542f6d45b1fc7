// Stand-in for the Unity Ads helper script: an ad is always ready and, when shown, is watched to the end (finished, then continue) on the next frame.
using System;

public static class UnityAdsHelper
{
	public static bool IsReady()
	{
		return true;
	}

	public static void ShowAd(string zoneId, Action handleFinished, Action handleSkipped, Action handleFailed, Action onContinue)
	{
		NativePluginAgent.Post(() =>
		{
			if (handleFinished != null) handleFinished();
			if (onContinue != null) onContinue();
		});
	}
}
