/*
 * Scene-level controller for the toy store's scroll view. It registers itself with the scroll view
 * and maps the centered entry to its ToyBoxData. When the selection changes, it copies that data
 * into the global selection. It closes the missing-coins and missing-diamonds text boxes both on
 * selection change and when disabled. RefreshAllLabels lets other scripts force the locked-price
 * labels to redraw.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ToyStoreController : MonoBehaviour {

	[SerializeField]
	UIScrollViewSelected2 _scrollViewSelected;
	[SerializeField]
	GameObject nextArrow;
	[SerializeField]
	GameObject prevArrow;

	[SerializeField]
	GameObject buyButton;

	static ToyStoreController _instance;
	public static ToyStoreController Instance { 
		// Falls back to a scene search if accessed before Awake has set the instance, and caches
		// what it finds.
		get {
			if (_instance == null)
				_instance = FindObjectOfType(typeof(ToyStoreController)) as ToyStoreController;
			
			return _instance; 
		}
	}
	void Awake() {
		_instance = this;

		_scrollViewSelected.RegisterControllerGO( gameObject );
	}

	void OnDisable () {
		//ensure when we go back we dont have textboxes left opened
		TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.MissingXXXDiamondsForToy);
		TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.MissingXXXCoinsForToy);
	}

	void ShowArrowButton (GameObject go, bool bShow) {
		go.SetActive(bShow);
	}

	public ToyBoxData GetCenteredTBData () {
		Const.Champion champion = _scrollViewSelected.CenteredGO.GetComponent<UIToyBox>().champion;
		return GlobalVars.Instance.GetTBDataByChampion(champion);
	}

	void OnSelectionChanged () {
		GlobalVars.Instance.SelectedTBData = GetCenteredTBData();

		//ensure when we go back we dont have textboxes left opened
		TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.MissingXXXDiamondsForToy);
		TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.MissingXXXCoinsForToy);
	}

	public void RefreshAllLabels () {
		// Only active labels are found, since inactive children are excluded by default.
		UILabelToyLocked[] labels = _scrollViewSelected.GetComponentsInChildren<UILabelToyLocked>();
		for (int i=0; i<labels.Length; i++) {
			labels[i].Refresh();
		}
	}
}
