/*
 * Loads a scene after a delay of waitTime seconds, either the named scene or the next build index,
 * additively or replacing, and synchronously or asynchronously. Awake publishes the instance, and
 * Start begins the delayed load. ForceLoad reactivates the parent object and restarts that load.
 * For async loads, Update mirrors progress onto the slider; at progress 1 it destroys introParent,
 * or hides the parent if there is none.
 */
using UnityEngine;
using System.Collections;

public class SceneLoader : MonoBehaviour
{
	public string scene;

	public bool additive = true;
	public bool async = true;
	public bool startEnabled = true;

	AsyncOperation asyncOp;

	float fullyLoadedTimer;

	public GameObject introParent;

	public UISlider slider;

	public float waitTime;

	bool isLoading;

	/// <summary>
	/// The last SceneLoader to run Awake overwrites this.
	/// </summary>
	static SceneLoader _instance;
	public static SceneLoader Instance {
		get { return _instance; }
	}
	
	void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		StartCoroutine(StartLoadingCoroutine());
	}
	
	public void ForceLoad()
	{
		// Cleared, and loading stopped, so Update does not read an operation before StartLoading
		// assigns a new one after waitTime.
		asyncOp = null;
		isLoading = false;
		transform.parent.gameObject.SetActive(true);
		startEnabled = true;
		StartCoroutine(StartLoadingCoroutine());
	}

	IEnumerator StartLoadingCoroutine()
	{
		// When disabled, the parent is hidden and nothing loads until ForceLoad.
		if (!startEnabled)
			transform.parent.gameObject.SetActive(false);
		else
		{
			yield return new WaitForSeconds(waitTime);
			StartLoading();
		}
	}

	void StartLoading()
	{
		isLoading = true;

		if(slider)
			slider.value = 0;

		if (additive)
		{
			if (async)
			{
				// An empty name loads the next build index, so level 2 loads level 3.
				if (scene.Length > 0)
				{
					asyncOp = Application.LoadLevelAdditiveAsync(scene);
				}
				else
				{
					asyncOp = Application.LoadLevelAdditiveAsync(Application.loadedLevel + 1);
				}
			}
			else
			{
				if (scene.Length > 0)
				{
					Application.LoadLevelAdditive(scene);
				}
				else
				{
					Application.LoadLevelAdditive(Application.loadedLevel + 1);
				}
			}
		}
		else
		{
			if (async)
			{
				if (scene.Length > 0)
				{
					asyncOp = Application.LoadLevelAsync(scene);
				}
				else
				{
					asyncOp = Application.LoadLevelAsync(Application.loadedLevel + 1);
				}
			}
			else
			{
				if (scene.Length > 0)
				{
					Application.LoadLevel(scene);
				}
				else
				{
					Application.LoadLevel(Application.loadedLevel + 1);
				}
			}
		}
	}
	void Update()
	{
		// Synchronous loads never assign asyncOp, so polling is limited to async mode.
		if (isLoading && async)
		{	
			if(slider)
				slider.value = asyncOp.progress;

			if(asyncOp.progress == 1)
			{
				if (introParent)
				{
					fullyLoadedTimer += Time.deltaTime;

					// This passes on the first frame whose deltaTime is positive.
					if (fullyLoadedTimer > 0)
					{
						Destroy(introParent);
					}
				}
				else
					transform.parent.gameObject.SetActive(false);



			}
		}
	}
}
