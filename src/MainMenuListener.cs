using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Navigation hub of the menu screens. Its parent is the main menu container; the stage, toy
/// store, my toys, capsule, settings, specials and currency store screens are objects of their
/// own, outside it. The back button (EnergyBannerListener.OnBack) ends here when no popup or
/// zoom is in the way.
/// </summary>
public class MainMenuListener : MonoBehaviour
{
	[SerializeField]	private GameObject _stageGO = null;
	[SerializeField]	private GameObject _toyStoreGO = null;
	[SerializeField]	private GameObject _myToysGO = null;
	[SerializeField]	private GameObject _capsuleGO = null;
	[SerializeField]	private GameObject _settingsGO = null;
	[SerializeField]	private GameObject _specialsGO = null;
	/// <summary>
	/// The currency store's parent object, the one EnergyBannerListener opens.
	/// </summary>
	[SerializeField]	private GameObject _currencyStoreGO = null;
	[SerializeField]	private ZoomController _zoomController = null;

	public GameObject StageGO { get { return _stageGO; } }
	public GameObject ToyStoreGO { get { return _toyStoreGO; } }
	public GameObject MyToysGO { get { return _myToysGO; } }
	public GameObject CapsuleGO { get { return _capsuleGO; } }
	public GameObject SettingsGO { get { return _settingsGO; } }
	public GameObject SpecialsGO { get { return _specialsGO; } }
	public GameObject CurrencyStoreGO { get { return _currencyStoreGO; } }
	public ZoomController ZoomController { get { return _zoomController; } }

	/// <summary>
	/// The screens hidden when the currency store opened, in the order they are shown again.
	/// </summary>
	private List<GameObject> _previousScreens = new List<GameObject>();

	#region Singleton

	private static MainMenuListener _instance;
	/// <summary>
	/// Also found while the main menu container is hidden and this object has not woken yet.
	/// </summary>
	public static MainMenuListener Instance
	{
		get
		{
			if (_instance == null)
			{
				Object[] found = Resources.FindObjectsOfTypeAll(typeof(MainMenuListener));
				if (found.Length > 0)
					_instance = found[0] as MainMenuListener;
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}
	#endregion

	/// <summary>
	/// The map is EventSelectController's parent, as StageListener.OnNext opens it.
	/// </summary>
	GameObject EventSelectGO
	{
		get { return EventSelectController.Instance ? EventSelectController.Instance.transform.parent.gameObject : null; }
	}

	/// <summary>
	/// Called just before the currency store opens: hides the screens showing now and remembers
	/// them, so OnBack can return to them. The specials panel comes before the stage so the stage
	/// finds it open when both come back.
	/// </summary>
	public void CacheAndHidePreviousScreen()
	{
		// Already open: keep what was remembered when it opened.
		if (_currencyStoreGO.activeSelf)
			return;

		_previousScreens.Clear();
		GameObject[] screens = { _specialsGO, _stageGO, _toyStoreGO, _myToysGO, _capsuleGO, _settingsGO, EventSelectGO };
		for (int i = 0; i < screens.Length; i++)
		{
			if (screens[i] != null && screens[i].activeSelf)
			{
				_previousScreens.Add(screens[i]);
				screens[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// One step back per press: the currency store returns to the screens it covered; the stage
	/// first closes its skin or upgrade view and then goes back to the main menu; settings, toy
	/// store, my toys, capsule and the map go back to the stage.
	/// </summary>
	public void OnBack()
	{
		if (_currencyStoreGO.activeSelf)
		{
			_currencyStoreGO.SetActive(false);
			for (int i = 0; i < _previousScreens.Count; i++)
				_previousScreens[i].SetActive(true);
			_previousScreens.Clear();
			return;
		}

		GameObject eventSelectGO = EventSelectGO;

		if (_stageGO.activeInHierarchy)
		{
			// True when the stage handled it: a view closed, or a fight is starting.
			if (StageListener.Instance.OnBack())
				return;

			_stageGO.SetActive(false);
			transform.parent.gameObject.SetActive(true);
		}
		else if (_settingsGO.activeSelf)
		{
			_settingsGO.SetActive(false);
			ShowStage();
		}
		else if (_toyStoreGO.activeSelf || _myToysGO.activeSelf)
		{
			OnNext();
		}
		else if (_capsuleGO.activeSelf)
		{
			_capsuleGO.SetActive(false);
			ShowStage();
		}
		else if (eventSelectGO != null && eventSelectGO.activeSelf)
		{
			// Once an event is starting the press is ignored, as the stage does.
			if (EventSelectListener.Instance && EventSelectListener.Instance.IsGameStartInitiated)
				return;

			eventSelectGO.SetActive(false);
			ShowStage();
		}
		// On the main menu itself there is nothing to go back to.
	}

	/// <summary>
	/// Leaves the main menu, the toy store or my toys for the stage, showing the selected toy.
	/// </summary>
	public void OnNext()
	{
		transform.parent.gameObject.SetActive(false);
		_toyStoreGO.SetActive(false);
		_myToysGO.SetActive(false);
		ShowStage();
	}

	void ShowStage()
	{
		_stageGO.SetActive(true);
		if (AvatarSwitcherStage.Instance)
			AvatarSwitcherStage.Instance.FitSelectedChampion();
	}
}
