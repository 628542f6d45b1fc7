using UnityEngine;
using System.Collections;

// This can be used to display additional info while the next scene loads.

public class EnergySceneLoader : MonoBehaviour {
	public bool additive = true;			// loads level additivelly if true
	public bool async = true;				// loads level asynchronously if true
	public bool startEnabled = true;		// triggers loading at Start if true
	public string scene;				// the name of the level to load
	private AsyncOperation asyncOp;		// reference to the asynchronous loading operation
	private float fullyLoadedTimer;
	public GameObject introParent;
    public UISlider slider;

	public float waitTime = 0f; 
	
	private bool isLoading = false;

	/// <summary>
	/// Holds whichever loader ran Awake last; it is never cleared, so it can point at a destroyed
	/// object after a non-additive load.
	/// </summary>
	private static EnergySceneLoader _instance;
    public static EnergySceneLoader Instance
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
		transform.parent.gameObject.SetActive(true);
		startEnabled = true;
		StartCoroutine (StartLoadingCoroutine());
	}


	/// <summary>
	/// When loading is disabled the parent object is hidden at once, so this component and its
	/// siblings stop updating until ForceLoad is called.
	/// </summary>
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


		if ( additive ) {
			if ( async ) {
				asyncOp = Application.LoadLevelAdditiveAsync( scene );
			} else {
				Application.LoadLevelAdditive( scene );
			}
		} else {
			if ( async ) {
				asyncOp = Application.LoadLevelAsync( scene );
			} else {
				Application.LoadLevel( scene );
			}
		}
	}

	void Update () {
		// Only async loads have an asyncOp to poll; sync loads leave it null and Update does
		// nothing.
		if ( isLoading && async ) {
			// Check for progress, update the progress bar if any
			if (slider)
            {
				slider.value = asyncOp.progress;
            }

			// Unity's async progress stops at 0.9 while activation is pending, so this test passes
			// only once activation is allowed and the load completes.
			if ( introParent && asyncOp.progress == 1 ) {
					fullyLoadedTimer += Time.deltaTime;

					// fullyLoadedTimer starts at zero and deltaTime is positive, so this is
					// already true on the first fully loaded frame.
					if (fullyLoadedTimer > 0)
                    {
						Destroy(introParent);
                    }
			}  
		}
	}
}
