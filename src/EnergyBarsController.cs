/*
 * Shows the energy battery as animated bars. Init selects the big set when Const.EnergyMaxBars is
 * 10 and the small set otherwise, collects that set's bars, and shows the first EnergyBarsCount of
 * them. Update reruns Init once per enable after the player data loads. The Add and Remove methods
 * animate the bar at index EnergyBarsCount minus 1 and then recolor all bars.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class EnergyBarsController : MonoBehaviour {
	
	private BarType barType;
	public GameObject barSmall;
	public GameObject barBig;

	private List<EnergyBarAnimation> barsList = new List<EnergyBarAnimation> ();
	private int maxBars;
	private bool _initialized;	

	[SerializeField]	private EnergyLabelAnimation _minusOneLabel = null;
	public Color[] LastBarsGradient;
	
	private static EnergyBarsController _instance;
	public static EnergyBarsController Instance
	{
		get { return _instance; }
	}

	void Awake () {
		_instance = this;
	}
	
	/// <summary>
	/// When the type differs from the stored one, SetBarType re-enters Init once. The nested call
	/// returns early from SetBarType, so the rest of the body runs twice.
	/// </summary>
	void Init(){
		//Active corresponding bar
		if ((int)Const.EnergyMaxBars == 10) 
			SetBarType (BarType.Big);
		else 			
			SetBarType(BarType.Small);

		//Get list
		barsList = GetComponentsInChildren<EnergyBarAnimation> ().ToList ();

		// GetComponentsInChildren skips inactive objects by default, so only the set just
		// activated is collected. The loop needs ids 0 to maxBars minus 1 present, or Find returns
		// null.
		maxBars = barsList.Count;
		if (maxBars != (int)Const.EnergyMaxBars)
			Debug.LogError("bars doesn't match Const value !!");

		// With 3 bars and a maximum of 5, ids 0 to 2 play idle in white and ids 3 and 4 are
		// hidden.
		for (int barId = 0; barId < maxBars; barId++){
			//Set active state
			if(barId < GlobalVars.Instance.EnergyBarsCount){
				barsList.Find(i => i.id == barId).PlayIdleAnim();
				barsList.Find(i => i.id == barId).GetComponent<UISprite>().color = Color.white;
			}else
				barsList.Find( i => i.id ==barId).RemoveBar();
		}
		
		RefreshColors ();
	}
	
	void OnEnable () {
		// Forces Update to rebuild the bars each time the object is enabled again.
		_initialized = false;
	}

	public void SetBarType(BarType bType){
		// avoid set the same bartype if it is unneccesary
		if (barType == bType)
			return;
		
		barType = bType;
		switch(bType){
		case BarType.Big:
			barSmall.SetActive(false);
			barBig.SetActive(true);
			Init();
			break;
		case BarType.Small:
			barSmall.SetActive(true);
			barBig.SetActive(false);
			Init();
			break;
		}
	}

	void Update () {
		if(!_initialized && GlobalVars.Instance && GlobalVars.Instance.LoadedPlayerPrefs)
		{
			_initialized = true;
			Init ();
		}
	}

	public void PlayLabelAnimation(int numBars, bool minus)
	{
		// For example, 2 with minus set gives "-2", and 1 without it gives "+1".
		string text = minus ? "-" : "+";
		text += numBars.ToString();
		
		_minusOneLabel.PlayShiftRightAnim(text);
	}

	public void RemoveBarAnimation(){
		//Updated in stupid playmaker action
		barsList.Find(i => i.id == GlobalVars.Instance.EnergyBarsCount - 1).PlayFallDownAnim();

		//Remember Refreshing use time
		if (GlobalVars.Instance.EnergyUsedTime == Const.IdleTime){
			// Records the time only when the stored value equals Const.IdleTime, so only the first
			// removal after an idle period sets it.
			GlobalVars.Instance.EnergyUsedTime = GlobalVars.Instance.CurrentTime;
		}
		
		RefreshColors ();
	}

	public void AddBarAnimation(){
		//Updated in stupid playmaker action
		barsList.Find(i => i.id == GlobalVars.Instance.EnergyBarsCount - 1).PlayIdleAnim();
		barsList.Find(i => i.id == GlobalVars.Instance.EnergyBarsCount - 1).GetComponent<UISprite>().color = Color.white;	
		RefreshColors ();
	}

	private void RefreshColors(){
		for (int i=0; i< barsList.Count; i++){
			int lastbarsSize = LastBarsGradient.Length;
			// The gradient applies only when the count is at most its length. With 3 colors and 2
			// bars, ids 0 to 2 take gradient colors and the rest are white. With 4 bars, all are
			// white.
			if  (barsList[i].id < lastbarsSize && GlobalVars.Instance.EnergyBarsCount <= lastbarsSize)
				barsList[i].Sprite.color = LastBarsGradient[barsList[i].id];
			else
				barsList[i].Sprite.color = Color.white;			
		}
	}
}
