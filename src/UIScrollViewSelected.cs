/*
 * Tracks which reskin button sits nearest the scroll position and reacts when that changes. The
 * centered button's sprite turns white and all others turn black. A sound plays, and the stage
 * listener is told to preview the reskin.
 */
using UnityEngine;

public class UIScrollViewSelected : MonoBehaviour {

	UIScrollView scrollView;
	GameObject centeredGO;
	public GameObject CenteredGO {
		get {
			return centeredGO;
		}
	}

	[SerializeField]
	AudioClip centeredSfx;
	AudioSource audioSrc;

	static UIScrollViewSelected _instance;
	public static UIScrollViewSelected Instance { get { return _instance; } }
	void Awake() {
		_instance = this;

		scrollView = GetComponent<UIScrollView>();

		audioSrc = GetComponent<AudioSource>();
	}

	void LateUpdate () {
		
		GameObject centeredGONew = GetCenteredGO();
		
		// centeredGO starts null, so the first frame that finds a button always counts as a
		// change.
		if (centeredGONew != centeredGO) {
			centeredGO = centeredGONew;

			GameObject[] buttons = ReskinIcons.Instance.Buttons;
			for (int i=0; i<buttons.Length; i++) {
				UISprite sprite = buttons[i].GetComponentInChildren(typeof(UISprite)) as UISprite;
				if (sprite) {
					sprite.color = Color.black;
				}
			}

			centeredGO.GetComponentInChildren<UISprite>().color = Color.white;
			
			PlayCenteredSfx();

			StageListener.Instance.OnReskinPreview();
		}
	}

	void PlayCenteredSfx() {
		audioSrc.PlayOneShot(centeredSfx);
	}

	GameObject GetCenteredGO() {
		GameObject[] buttons = ReskinIcons.Instance.Buttons;
		
		GameObject chosen = null;
		float bestDist = float.MaxValue;
		for (int i=0; i<buttons.Length; i++) {
			if (!buttons[i].activeInHierarchy) continue;

			// Compares the absolute scroll x with each button's x. E.g. with the scroll at -290
			// and buttons at 140 and 280, the distances are 150 and 10, so the button at 280 wins.
			// Inactive buttons are skipped.
			float buttonDist = Mathf.Abs(Mathf.Abs(scrollView.transform.localPosition.x) - buttons[i].transform.localPosition.x);
			if (buttonDist < bestDist) {
				bestDist = buttonDist;
				chosen = buttons[i];
			}
		}

		return chosen;
	}
}
