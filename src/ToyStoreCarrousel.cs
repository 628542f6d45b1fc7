/*
 * Builds a row of ten buttons from a prefab under this transform in Awake, then watches the
 * stage's current player every frame. When that player changes, it resets the parent scroll view,
 * updates the buttons, moves the scroll view to a fixed position and resets it again.
 */
using System;
using UnityEngine;

public class ToyStoreCarrousel : MonoBehaviour {
	
	[SerializeField]
	UnityEngine.Object btnPrefab;

	public GameObject[] Buttons { get { return buttons; } }
	GameObject[] buttons;

	Fighter _fighter;

	float width = 140;

	UIScrollView scrollView;

	static ToyStoreCarrousel _instance;
	public static ToyStoreCarrousel Instance { get { return _instance; } }
	void Awake() {
		_instance = this;

		// Requires the parent object to carry a UIScrollView.
		scrollView = transform.parent.GetComponent<UIScrollView>();

		CreateButtons();
	}

	void CreateButtons () {
		buttons = new GameObject[10];
		for (int i=0; i<10; i++) {
			buttons[i] = Instantiate(btnPrefab) as GameObject;
			
			buttons[i].transform.parent = transform;
			// Buttons sit 140 units apart; e.g. button 3 lands at x = 420 and is named button03.
			buttons[i].transform.localPosition = new Vector3(i * width, 0, 0);
			buttons[i].transform.localScale = Vector3.one;
			buttons[i].name = "button" + i.ToString("00");
		}
	}

	void Update () {
		Fighter _player = AvatarSwitcherStage.Instance.Player;
		if (_player != _fighter) {
			_fighter = _player;

			scrollView.ResetPosition();

			UpdateButtons ();

			scrollView.gameObject.transform.localPosition = new Vector3(0, -117, 0);
			scrollView.ResetPosition();
		}
	}
	
	public void UpdateButtons () {

	}
}
