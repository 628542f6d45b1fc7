/*
 * Plays a timed sequence of labels, one at a time for labelDuration seconds each, while the bottom
 * bar and back button are hidden. When the last label's time ends, it restores them and records
 * the tutorial as shown for the currently selected champion; IsShowingTutorial lets other handlers
 * ignore input meanwhile.
 */
using UnityEngine;

public class MyToysTutorial : MonoBehaviour
{
	public GameObject[] labelGOs;
	public float labelDuration = 2f;
	
	int currentLabelId;
	float timer;
	bool bShowingTutorial = false;
	public bool IsShowingTutorial
	{
		get {return bShowingTutorial;}
	}
	
	private static MyToysTutorial _instance;
	public static MyToysTutorial Instance
	{
		get {return _instance;}
	}
	
	
	void Awake()
	{
		_instance = this;
	}
	
	void OnEnable()
	{
		HideAllLabels();
	}
	
	public void ShowTutorial()
	{
		if(bShowingTutorial)
			return;
		
		MyToysController.Instance.HideBottomBar();
		EnergyBannerListener.Instance.HideBackButton();
		
		bShowingTutorial = true;
		// Starts at -1 so ShowNextLabel advances to label 0.
		currentLabelId = -1;
		ShowNextLabel();
	}
	
	void OnFinishedTutorial()
	{
		MyToysController.Instance.ShowBottomBar();
		EnergyBannerListener.Instance.ShowBackButton();
		
		HideAllLabels();
		bShowingTutorial = false;
		
		Const.Champion selectedChampion = GlobalVars.Instance.SelectedTBData.champion;
		GlobalVars.Instance.SetHasShownMyToysTutorial(selectedChampion, true);
	}
	
	void HideAllLabels()
	{
		for(int i = 0; i < labelGOs.Length; i++)
			labelGOs[i].SetActive(false);
	}
	
	void ShowNextLabel()
	{
		// With 3 labels, id 2 is the last; its timer running out finishes the tutorial after about
		// 6 seconds at the default duration.
		if(currentLabelId >= labelGOs.Length - 1)
			OnFinishedTutorial();
		else
		{
			timer = 0f;
			
			HideAllLabels();
			currentLabelId ++;
			ShowLabel(currentLabelId);
		}
	}
	
	void ShowLabel(int id)
	{
		timer = 0f;
		
		labelGOs[id].SetActive(true);
	}
	
	void UpdateTutorial()
	{
		timer += Time.deltaTime;
		if(timer >= labelDuration)
			ShowNextLabel();
	}
	
	
	void Update()
	{
		if(bShowingTutorial)
			UpdateTutorial();
	}
}
