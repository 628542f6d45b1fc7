/*
 * Holds one component that survives scene loads, exposes itself through Instance once Awake runs,
 * and starts Unity Analytics in Start.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public enum ReplaceStringType
{
	SelectedChampion,
	XXXPointsAway,
	XXXCoinsAway,
	XXXDiamondsAway
}

public class UnityAnalyticsIntegration : MonoBehaviour {

	private static UnityAnalyticsIntegration _instance;
	
	public static UnityAnalyticsIntegration Instance
	{
		get
		{
			return _instance;
		}
	}
	
	// Use this for initialization
	void Awake () {
		_instance = this;
	}
	
	void Start()
	{
		DontDestroyOnLoad(gameObject);
		
		UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_APP_ID");
	}
}
