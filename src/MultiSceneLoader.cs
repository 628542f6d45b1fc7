using UnityEngine;
using System.Collections;

// This can be used to display additional info while the next scenes load.

public class MultiSceneLoader : MonoBehaviour {
	public bool additive = true;			// loads level additivelly if true
	public bool async = true;				// loads level asynchronously if true
	public bool startEnabled = true;		// triggers loading at Start if true
	public string[] scenes;				// the names of the levels to load
	private AsyncOperation[] asyncOp;		// references to the asynchronous loading operations
	private float fullyLoadedTimer;
	public GameObject introParent;
    public UISlider slider;

	public float waitTime = 0f; 
	
	private bool isLoading = false;

	private static MultiSceneLoader _instance;
    public static MultiSceneLoader Instance
    {
        get
        {
            return _instance;
        }
    }

	void Awake () {
		_instance = this;
	}

	void Start () {
		StartCoroutine (StartLoadingCoroutine());
	}

	public void ForceLoad(){
		// The array is sized from scenes at the first call; if scenes changes later, this array
		// keeps its old length.
		if (asyncOp == null)
		{
			asyncOp = new AsyncOperation[scenes.Length];
		}

		// The parent may have been hidden by a disabled start, so it is shown again before loading
		// resumes.
		transform.parent.gameObject.SetActive(true);
		startEnabled = true;
		StartCoroutine (StartLoadingCoroutine());
	}


	private IEnumerator StartLoadingCoroutine() {

		if (!startEnabled) {
			// nothing to do!
			transform.parent.gameObject.SetActive(false);
			yield break;
		}

		yield return new WaitForSeconds (waitTime);
		StartLoading();
	}

	private void StartLoading() {
		isLoading = true;
		if (slider)
        {
            slider.value = 0;
        }

		if (asyncOp == null)
		{
			asyncOp = new AsyncOperation[scenes.Length];
		}

		if ( additive ) {
			if ( async ) {
				// With an empty scenes list the next scene in build order is loaded instead, so
				// the array gets one slot.
				if (scenes.Length>0)
                {
					for (int i = 0; i < scenes.Length; i++)
					{
						asyncOp[i] = Application.LoadLevelAdditiveAsync(scenes[i]);
					}
				}
				else
				{
					if (asyncOp.Length==0)
					{
						asyncOp = new AsyncOperation[1];
					}
					asyncOp[0] = Application.LoadLevelAdditiveAsync(Application.loadedLevel + 1);
				}
			} else {
				if (scenes.Length > 0)
				{
					for (int i = 0; i < scenes.Length; i++)
					{
						Application.LoadLevelAdditive(scenes[i]);
					}
				}
				else
				{
					Application.LoadLevelAdditive( Application.loadedLevel + 1);
				}
			}
		} else {
			if (async)
			{
				if (scenes.Length > 0)
				{
					for (int i = 0; i < scenes.Length; i++)
					{
						asyncOp[i] = Application.LoadLevelAsync(scenes[i]);
					}
				}
				else
				{

					if (asyncOp.Length == 0)
					{
						asyncOp = new AsyncOperation[1];
					}
					asyncOp[0] = Application.LoadLevelAsync(Application.loadedLevel + 1);
				}
			}
			else
			{
				if (scenes.Length > 0)
				{
					for (int i = 0; i < scenes.Length; i++)
					{
						// Each non-additive synchronous load replaces the previous one, so only
						// the last scene in the list stays loaded.
						Application.LoadLevel(scenes[i]);
					}
				}
				else
				{
					Application.LoadLevel( Application.loadedLevel + 1);
				}
			}
		}
	}

	void Update () {
		if ( isLoading && async ) {
			// Check for progress, update the progress bar if any
			if (slider)
            {
				float progress = 0;
				// use the furthest progress
				for (int i = 0; i < asyncOp.Length; i++)
				{
					if (progress < asyncOp[i].progress)
					{
						progress = asyncOp[i].progress;
					}
				}
				slider.value = progress;
            }
			// This stays true on every later frame, so ShowLevel and the hiding run each Update
			// after the load finishes.
			if (HasFinishedLoading) {
				if (introParent) {
					fullyLoadedTimer += Time.deltaTime;

					if (fullyLoadedTimer > 0)
                    {
						Destroy(introParent);
                    }
				}
				else
                {
					transform.parent.gameObject.SetActive(false);
                }
				LevelMgr.Instance.ShowLevel();
			}
		}
	}
	
	/// <summary>
	/// True only when every started operation reports 1, the next build scene's too when scenes is empty.
	/// </summary>
	private bool HasFinishedLoading
	{
		get 
        {
			for (int i = 0; i < asyncOp.Length; i++)
			{
				if (asyncOp[i].progress < 1)
				{
					return false;
				}
			}
			return true;
		}
	}
}
