// Stand-in for the Vungle video-ad plug-in: a video is always cached and, when played, watched to the end; events come through VungleAdAgent on the next frame.
using System;
using UnityEngine;

public class VungleAd
{
	public const float VideoSeconds = 30f;

	static VungleAd instance;
	public static VungleAd Instance()
	{
		if (instance == null)
		{
			instance = new VungleAd();
			NativePluginAgent.Post(VungleAdAgent.Cached);
		}
		return instance;
	}

	public static void Reset()
	{
		instance = null;
	}

	public bool IsAdCached()
	{
		return true;
	}

	public void PlayAd()
	{
		NativePluginAgent.Post(VungleAdAgent.PlayToEnd);
	}
}

public static class VungleAdAgent
{
	public static event Action OnAdCached;
	public static event Action<string> OnFailedToCacheAd;
	public static event Action OnAdStarted;
	public static event Action OnAdEnded;
	public static event Action<float, float, bool> OnAdViewed;

	static GameObject retained;

	public static void RetainGameObject(ref bool instanceFound, GameObject go)
	{
		NativePluginAgent.Retain(ref instanceFound, ref retained, go);
	}

	internal static void Cached()
	{
		if (OnAdCached != null) OnAdCached();
	}

	internal static void PlayToEnd()
	{
		if (OnAdStarted != null) OnAdStarted();
		if (OnAdViewed != null) OnAdViewed(VungleAd.VideoSeconds, VungleAd.VideoSeconds, true);
		if (OnAdEnded != null) OnAdEnded();
		Cached();
	}
}
