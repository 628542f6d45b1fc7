/*
 * Runs the upgrade screen's part buttons, popup and tutorial arrows. SetSelected swaps the button
 * sprites, stores the chosen index and part, and opens the popup. Opening the popup points the
 * orbit camera at that part's bone on the player avatar. Each frame, Update keeps the popup beside
 * the selected button and shows arrows on parts still at level 0.
 */
using UnityEngine;
using System.Collections.Generic;
using Flurry;
using SmartLocalization;


public class UpgradeController : MonoBehaviour
{
	public Camera UICamera;
	public Camera StageCamera;

	[SerializeField] private List<UpgradeButton> _upgradeButtons;
	public List<UpgradeButton> UpgradeButtons { get { return _upgradeButtons; } }

	/// <summary>
	/// -1 means nothing is selected: Update skips repositioning, and SelectedUpgrade cannot be
	/// read.
	/// </summary>
	int selectedId = -1;

	[SerializeField] private UIUpgradePopup _UIUpgradePopup;
	public UIUpgradePopup UIUpgradePopup { get { return _UIUpgradePopup; } }

	[SerializeField] private bool upgradePopupReposition;
	[SerializeField] private float popupHeight;
	
	public GameObject UpgradePopupGO { get { return _UIUpgradePopup.gameObject; } }

	[SerializeField] private GameObject[] tutorialArrows;

	/// <summary>
	/// This indexes directly, so it needs selectedId to be 0 or more.
	/// </summary>
	public UpgradeButton SelectedUpgrade { get { return _upgradeButtons[selectedId]; } }
	public Const.Champion SelectedChampion { get { return AvatarSwitcherStage.Instance.Player.champion; } }

	private Const.UpgradePart selectedUpgradePart;
	public Const.UpgradePart SelectedUpgradePart { get { return selectedUpgradePart; } }

	void ShowTutorialArrows(bool bShow)
	{
		for(int i = 0; i < tutorialArrows.Length; i++)
		{
			tutorialArrows[i].SetActive(bShow);
		}
	}

	void UpdateTutorialArrows()
	{
		if(tutorialArrows.Length == 0)
			return;
		// There is one arrow per upgrade part, indexed by the part's enum value.
		for(int i = 0; i < GlobalVars.NumUpgradeParts; i++)
		{
			int lvl = GlobalVars.Instance.GetUpgradePartLvl(SelectedChampion, (Const.UpgradePart)i);
			tutorialArrows[i].SetActive((lvl == 0));
		}
	}

	[SerializeField] private UILocked locked;

	private static UpgradeController _instance;
	public static UpgradeController Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
	}

	void OnEnable()
	{
		// Every time the screen is enabled it starts with the popup closed and every button
		// hidden.
		ShowUpgradePopup(false);
		HideAllButtons();
	}

	/// <summary>
	/// Unlike UnselectAll, this also clears selectedId, so Update stops moving the popup.
	/// </summary>
	public void Reset()
	{
		ShowUpgradePopup(false);
		selectedId = -1;
		ResetButtons();
	}

	public void ResetButtons()
	{
		for(int i = 0; i < _upgradeButtons.Count; i++)
		{
			UISprite sprite = _upgradeButtons[i].GetComponent<UISprite>();
			sprite.spriteName = _upgradeButtons[i].normalSpriteName;
		}
	}

	public void UnselectAll()
	{
		for(int i = 0; i < _upgradeButtons.Count; i++)
		{
			UISprite sprite = _upgradeButtons[i].GetComponent<UISprite>();
			sprite.spriteName = _upgradeButtons[i].normalSpriteName;
		}
		ShowUpgradePopup(false);
	}

	/// <summary>
	/// The selected id is the button's index in _upgradeButtons, since buttonIndex counts every
	/// button. If two buttons share a part, the last one wins; if none match, selectedId stays -1.
	/// </summary>
	public void SetSelected(Const.UpgradePart upgradePart)
	{
		int buttonIndex = 0;
		int id = -1;
		for(int i = 0; i < _upgradeButtons.Count; i++)
		{
			UISprite sprite = _upgradeButtons[i].GetComponent<UISprite>();
			if(_upgradeButtons[i].upgradePart == upgradePart)
			{
				id = buttonIndex;
				// This has to be set before ShowUpgradePopup runs, because the popup finds its
				// bone from this part.
				selectedUpgradePart = _upgradeButtons[i].upgradePart;
				sprite.spriteName = _upgradeButtons[i].pressedSpriteName;
			}
			else
			{
				sprite.spriteName = _upgradeButtons[i].normalSpriteName;
			}
			buttonIndex++;
		}
		selectedId = id;
		// If no button matched, selectedUpgradePart keeps its previous value while the popup still
		// opens.
		ShowUpgradePopup(true);
	}

	public void HideAllButtons()
	{
		for(int i = 0; i < _upgradeButtons.Count; i++)
		{
			_upgradeButtons[i].gameObject.SetActive(false);
		}
	}

	public void ShowButton(Const.UpgradePart upgradePart)
	{
		HideAllButtons();
		UpgradeButton button = _upgradeButtons.Find(i => i.upgradePart == upgradePart);
		if(button == null)
		{
			Debug.LogError("could not find UpgradeButton for part " + upgradePart.ToString());
			return;
		}
		button.gameObject.SetActive(true);
	}

	bool IsShowingUpgradePopup()
	{
		return UpgradePopupGO.activeInHierarchy;
	}

	public void ShowUpgradePopup(bool bShow)
	{
		if(bShow)
		{
			// Finds the AvatarUpgrade helper entry for the selected part and makes the orbit
			// camera follow that bone.
			Transform target = AvatarSwitcherStage.Instance.Player.GetComponent<AvatarUpgrade>().helperInfos.Find(i => i.upgradePart == SelectedUpgradePart).bone;
			DragMouseOrbit.Instance.SetNewTarget(target);
			_UIUpgradePopup.OnChanged();
		}
		else
		{
			// When hiding, the camera is reset only if an orbit instance exists, so OnEnable can
			// hide the popup without one.
			if(DragMouseOrbit.Instance != null)
				DragMouseOrbit.Instance.ResetTarget();
		}
		UpgradePopupGO.SetActive(bShow);
	}

	void Update()
	{
		if(selectedId >= 0 && upgradePopupReposition)
		{
			// The popup goes at the button's position plus (popupOffset, popupHeight, 0). A button
			// at (1, 2, 0) with offset 0.5 and height 0.3 puts it at (1.5, 2.3, 0).
			UpgradePopupGO.transform.position = _upgradeButtons[selectedId].transform.position + new Vector3(_upgradeButtons[selectedId].popupOffset, popupHeight, 0);
		}
		UpdateTutorialArrows();
	}

	public bool IsShowingPopup()
	{
		// This gives the same result as IsShowingUpgradePopup, but it goes through the singleton.
		return Instance.UpgradePopupGO.activeInHierarchy;
	}
}
