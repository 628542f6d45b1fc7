/*
 * Receives the screen's button callbacks as a singleton. Both toy handlers do nothing while the
 * tutorial plays or the event select screen is active in the hierarchy; otherwise they forward the
 * champion to MyToysController and log a Flurry event with the champion and both round ids. OnNext
 * and OnCapsule close the parent screen and open the next one.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyToysListener : MonoBehaviour
{
	private static MyToysListener _instance;
	public static MyToysListener Instance
	{
		get {return _instance;}
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	public void OnToyInfoSelect(MyToysInfo caller)
	{
		if(MyToysTutorial.Instance.IsShowingTutorial)
			return;
		
		if(EventSelectController.Instance &&
		   EventSelectController.Instance.transform.gameObject.activeInHierarchy)
			return;
		
		
		Const.Champion newChampion = caller.champion;
		MyToysController.Instance.OnToyInfoSelected(newChampion);
		
		string flurryEventName = "MyToys-OnToyInfoSelect";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("champion", newChampion.ToString());
		eventParams.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
		eventParams.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
		
		FlurryAnalytics.Instance().LogEvent(flurryEventName, eventParams, false);
	}
	
	public void OnToySelect(GameObject caller)
	{
		if(MyToysTutorial.Instance.IsShowingTutorial)
			return;
		
		if(EventSelectController.Instance &&
		   EventSelectController.Instance.transform.gameObject.activeInHierarchy)
			return;
		
		
		// The calling GameObject's name must match a Const.Champion member exactly; otherwise
		// Enum.Parse throws.
		Const.Champion newChampion = (Const.Champion)System.Enum.Parse(typeof(Const.Champion), caller.name);
		
		MyToysController.Instance.OnToySelected(newChampion);
		
		string flurryEventName = "MyToys-OnToySelect";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("champion", newChampion.ToString());
		eventParams.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
		eventParams.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
		
		FlurryAnalytics.Instance().LogEvent(flurryEventName, eventParams, false);
	}
	
	
	public void OnNext()
	{
		// The first time, the D02_NowItsForReal dialog is shown in place of the stage; later calls
		// go straight to the stage.
		if(!DialogController.Instance.HasShownDialog(Const.DialogType.D02_NowItsForReal))
		{
			transform.parent.gameObject.SetActive(false);
		
			DialogController.Instance.ShowDialog(Const.DialogType.D02_NowItsForReal, Const.DialogStyle.AutoDetect);
		}
		else
		{
			transform.parent.gameObject.SetActive(false);
			
			MainMenuListener.Instance.StageGO.SetActive(true);
        	AvatarSwitcherStage.Instance.FitSelectedChampion();
		}
	}
	
	
	/// <summary>
	/// Hides this screen, the energy screen and the main menu's parent before showing the capsule
	/// view.
	/// </summary>
	public void OnCapsule()
	{
		transform.parent.gameObject.SetActive(false);
		
		EnergyBannerListener.Instance.GetMoreEnergyScreen.SetActive(false);
		MainMenuListener.Instance.transform.parent.gameObject.SetActive(false);
		
		MainMenuListener.Instance.CapsuleGO.SetActive(true);
	}
}
