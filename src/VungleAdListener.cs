/*
 * Connects a scene object to the Vungle agent's static events for caching, starting, ending and
 * viewing video ads. It subscribes on enable and unsubscribes on disable. Handlers log only when
 * debug is set, and a view reported as complete calls AdMgr.OnFinished.
 */
using UnityEngine;

// -- Vungle Sample Ad listener
public class VungleAdListener: MonoBehaviour 
{
    public bool debug = false;

    private static bool _instanceFound = false;

    void Awake()
    {
        VungleAdAgent.RetainGameObject(ref _instanceFound, this.gameObject);
        VungleAd.Instance();
    }	

	void OnEnable()
	{
		VungleAdAgent.OnAdCached += OnAdCached;
		VungleAdAgent.OnFailedToCacheAd += OnFailedToCacheAd;
		
		VungleAdAgent.OnAdStarted += OnAdStarted;
		VungleAdAgent.OnAdEnded += OnAdEnded;
		VungleAdAgent.OnAdViewed += OnAdViewed;
	}

    void OnDisable()
	{
		VungleAdAgent.OnAdCached -= OnAdCached;
		VungleAdAgent.OnFailedToCacheAd -= OnFailedToCacheAd;
		
		VungleAdAgent.OnAdStarted -= OnAdStarted;
		VungleAdAgent.OnAdEnded -= OnAdEnded;
		VungleAdAgent.OnAdViewed -= OnAdViewed;
	}

	// Ad Cached
	void OnAdCached()
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnAdCached() Fired.");
	}
	
	void OnFailedToCacheAd(string err)
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnFailedToCacheAd() Fired. Error: " + err);
	}

	void OnAdStarted()
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnAdStarted() Fired.");
	}
	
	void OnAdEnded()
	{
		if (debug) Debug.Log(GetType().ToString() + " - OnAdEnded() Fired.");
	}

	void OnAdViewed(float watchedSeconds, float videoDurationSeconds, bool isCompletedView)
	{
		if (debug) 
		{
			// {1:f2} and {2:f2} print the seconds with two decimal places, so 12.3456 is shown as
			// 12.35.
			string msg = string.Format("{0} - OnAdViewed() Fired. watchedSeconds: {1:f2}, videoDurationSeconds: {2:f2}, isCompletedView: {3}",
			                           GetType().ToString(), watchedSeconds, videoDurationSeconds, isCompletedView.ToString());
			Debug.Log(msg);
		}

		// Only a completed view calls AdMgr.OnFinished; a partial view, such as 5 of 30 seconds
		// with isCompletedView false, is logged and nothing else.
		if (isCompletedView)
		{
			AdMgr.OnFinished();
		}
	}
}
