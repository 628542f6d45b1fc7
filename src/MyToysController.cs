/*
 * Singleton controller for a toy-selection screen. Enabling it hides the info panel, clears
 * highlights and defers Refresh until GlobalVars reports player prefs loaded; Refresh then starts
 * the tutorial or flags a newly purchased champion once. Choosing a toy's info highlights it,
 * stores the champion that the panel components read through SelectedChampion, and places the
 * panel beside the button. Choosing a toy closes the screen and shows the stage.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyToysController : MonoBehaviour
{
	Const.Champion _selectedChampion;
	public Const.Champion SelectedChampion
	{
		get {return _selectedChampion;}
	}
	
	bool bNeedsRefresh = false;
	
	
	[SerializeField]
	private List<MyToysInfo> infoButtonsList;
	
	[SerializeField]
	private Vector2 infoPanelOffset;
	
	[SerializeField]
	private Vector2 safeAreaY;
	
	[SerializeField]
	private GameObject bottomBarGO;
	public void ShowBottomBar()
	{	bottomBarGO.SetActive(true);	}
	public void HideBottomBar()
	{	bottomBarGO.SetActive(false);	}
	
	[SerializeField]
	private GameObject infoPanelGO;
	public GameObject InfoPanelGO
	{
		get {return infoPanelGO;}
	}
	
	
	/// <summary>
	/// Sized to the number of Const.Champion values so Refresh can index it with (int)champion.
	/// </summary>
	public UIButtonMyToys[] toyButtonsGOs = new UIButtonMyToys[System.Enum.GetValues(typeof(Const.Champion)).Length];
	public GameObject hasBeenAddedLabelGO;
			
	private static MyToysController _instance;
	public static MyToysController Instance
	{
		get {return _instance;}
	}
	
	
	void Awake()
	{
		_instance = this;
		hasBeenAddedLabelGO.SetActive(false);
	}
	
	void OnEnable()
	{
		HideInfoPanel();
		UnselectAll();
		
		bNeedsRefresh = true;
	}
	
	void OnDisable()
	{
		hasBeenAddedLabelGO.SetActive(false);
		for(int i = 0; i < toyButtonsGOs.Length; i++)
			toyButtonsGOs[i].raysGO.SetActive(false);
	}
	
	void Update()
	{
		// Refresh clears the flag first, so it runs once per enable, and only after prefs are
		// loaded.
		if(bNeedsRefresh && GlobalVars.Instance.LoadedPlayerPrefs)
			Refresh();
	}
	
	void Refresh()
	{
		bNeedsRefresh = false;
		
		Const.Champion selectedChampion = GlobalVars.Instance.SelectedTBData.champion;
		
		if(selectedChampion == Const.Champion.Aztec)
		{
			if(!GlobalVars.Instance.GetHasShownMyToysTutorial(selectedChampion))
			{
				MyToysTutorial.Instance.ShowTutorial();
				
				toyButtonsGOs[1].raysGO.SetActive(true);
			}
		}
		else if(GlobalVars.Instance.GetTBIsPurchased(selectedChampion) &&
		        !GlobalVars.Instance.GetHasShownMyToysTutorial(selectedChampion))
		{
			// Setting the flag here means the label and rays appear only on the first visit after
			// purchase; for Aztec, MyToysTutorial sets it instead.
			GlobalVars.Instance.SetHasShownMyToysTutorial(selectedChampion, true);
			
			hasBeenAddedLabelGO.SetActive(true);
			toyButtonsGOs[(int)selectedChampion].raysGO.SetActive(true);
		}
	}
	
	
	public void OnToyInfoSelected(Const.Champion champion)
	{
		UnselectAll();
		
		MyToysInfo info = infoButtonsList.Find(i=>i.champion == champion);
		info.OnSelected();
		
		// Set before ShowInfoPanel, because activating the panel runs MyToysInfoPanel.OnEnable,
		// which reads SelectedChampion.
		_selectedChampion = champion;
		ShowInfoPanel(info.transform);
	}
	
	public void OnToySelected(Const.Champion champion)
	{
		transform.parent.gameObject.SetActive(false);
		
		GlobalVars.Instance.SetSelectedTBDataByChampion(champion);
		MainMenuListener.Instance.StageGO.SetActive(true);
		AvatarSwitcherStage.Instance.FitSelectedChampion();
	}
	
	public void ShowInfoPanel(Vector3 pos)
	{
		// Hiding first makes SetActive(true) re-enable the panel, so its components refresh for
		// the newly selected champion.
		HideInfoPanel();
		
		infoPanelGO.SetActive(true);
		infoPanelGO.transform.localPosition = pos;
	}
	
	public void HideInfoPanel()
	{
		infoPanelGO.SetActive(false);
	}
	
	void ShowInfoPanel(Transform transform)
	{
		UISprite bgSprite = infoPanelGO.GetComponentsInChildren<MyToysInfoPanel>(true)[0].bgSprite;
		
		Vector3 panelPos = transform.localPosition;
		// the button is to the right side
		if(transform.position.x > 0)
		{
			// The int width halves with truncation; a 300-wide sprite, offset.x 20 and a button at
			// local x 250 give x 80.
			panelPos.x -= bgSprite.width / 2;
			panelPos.x -= infoPanelOffset.x;
			panelPos.y += infoPanelOffset.y;
			
			ShowInfoPanel(panelPos);
		}
		// the button is to the left side
		else
		{
			panelPos.x += bgSprite.width / 2;
			panelPos.x += infoPanelOffset.x;
			panelPos.y += infoPanelOffset.y;
		}
		
		// safeAreaY holds the lowest then the highest allowed y; with (-200, 150) a y of 180
		// becomes 150.
		if(panelPos.y < safeAreaY.x)
			panelPos.y = safeAreaY.x;
		else if(panelPos.y > safeAreaY.y)
			panelPos.y = safeAreaY.y;
		
		ShowInfoPanel(panelPos);
	}
	
	void UnselectAll()
	{
		for (int i = 0; i < infoButtonsList.Count; i++)
			infoButtonsList[i].OnUnselected();
	}
}
