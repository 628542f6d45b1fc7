using UnityEngine;
using System;

[ExecuteInEditMode]
public class AdMgr : MonoBehaviour
{
#region properties
	public static bool HasInterstitial = false;
	static bool canShowCrossPromo = true;
	static bool showAds = true;
	static bool _showingCrossPromo = false;
	static IncentivizedAdType incetivizedWatchType;
	
	/// <summary>
	///		control showing cross promo ad
	/// </summary>
	public static bool ShowingCrossPromo
	{ 
		get
		{
		#if !UNITY_EDITOR
			return _showingCrossPromo; 
		#else
			return false;
		#endif
		}
		set
		{
			_showingCrossPromo = value;
			if (_showingCrossPromo)
				canShowCrossPromo = false;
		}
	}

	public static bool ShowAds
	{
		get { return showAds; }
		set
		{
			showAds = value;
			if (!showAds)
				HideBannerAd();
		}
	}
#endregion

#region components
	public static AdMgr Instance;
#endregion

#region fields
	public static int restartCount = 0;
	public static int gameOverCount = 0;
    private bool needsInit = false;
#endregion

#region methods
	public void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
			return;
		}
	}

	// Use this for initialization
	void Start ()
	{
		#if !UNITY_EDITOR
        needsInit = true;
        #endif
	}

    void Init()
    {
		if (GlobalVars.Instance.HasRemoveAds())
		{
			showAds = false;
		}
		else
		{
			showAds = true;
		}

		if (canShowCrossPromo)
			LoadMoreAppsAd();
		if (showAds)
			LoadInterstitials();
    }

    void Update()
    {
        if (needsInit && GlobalVars.Instance)
        {   
            needsInit = false;

            Init();
        }
    }

    static void LoadMoreAppsAd() 
	{
		ChartboostAd.Instance ().LoadMoreAppsAd ();
	}

	static void LoadInterstitials()
	{
		ChartboostAd.Instance().LoadInterstitialAd(true);
		AdmobAd.Instance().LoadInterstitialAd(true);
	}

	public static void OnRestart()
	{
		if (showAds)
		{
			restartCount++;
			if (restartCount % 3 == 0)
				OnShowInterstitial();
		}
	}

	public static void OnGameOver()
	{
		if (showAds)
		{
			gameOverCount++;
			if (gameOverCount % 3 == 0)
				OnShowInterstitial();
		}
	}

	public static void OnShowInterstitial()
	{
		if (showAds)
		{
			if (HasInterstitial)
			{
				ChartboostAd.Instance().ShowInterstitialAd();
				
			}
			else
			{
				AdmobAd.Instance().ShowInterstitialAd();

			}
		}
	}

	public static bool IsVideoAdCached()
	{
		if (VungleAd.Instance().IsAdCached ()) {
			return true;
		}

		if (UnityAdsHelper.IsReady()) {
			return true;
		}

		return false;
	}

	public static void OnShowVideoAd(IncentivizedAdType type)
	{
		incetivizedWatchType = type;
	    bool unity = false;
	    bool vungle = false;
		if (UnityAdsHelper.IsReady())
		{
			unity = true;
		}
		
		if (VungleAd.Instance().IsAdCached())
		{
			vungle = true;
		}
		
		if (unity && vungle)
		{
			if (UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f)
				UnityAdsHelper.ShowAd(null, OnFinished, OnSkipped, OnFailed, OnContinue);
			else
                VungleAd.Instance().PlayAd();
		}
		else if (unity)
		{
			UnityAdsHelper.ShowAd(null, OnFinished, OnSkipped, OnFailed, OnContinue);
		}
		else if (vungle)
		{
			VungleAd.Instance().PlayAd();
		}
	}

	public static void ShowBannerAd()
	{
		if (!showAds)
			return;
	}

	public static void HideBannerAd()
	{
		
	}

	private static void ProcessReward()
	{
		switch (incetivizedWatchType)
		{
		case IncentivizedAdType.BatteryRefill:
			GlobalVars.Instance.AddBars(Const.EnergyMaxBars - GlobalVars.Instance.EnergyBarsCount);
			break;
		default:
			Debug.LogError("need to implement " + incetivizedWatchType.ToString());
			break;
		}
	}

	public static void OnFinished()
	{
		ProcessReward();
	}

	static void OnSkipped()
	{

	}

	static void OnFailed()
	{

	}

	static void OnContinue()
	{

	}

	public static void OnAdViewed(bool isCompletedView)
	{
		if (isCompletedView)
			ProcessReward();
	}
#endregion
}
