/*
 * Holds the shared charge value that UIChargerBase.DoCharge writes, plus charger objects indexed
 * by Const.ChargerType cast to int. Awake hides every charger, and ShowCharger shows one at a
 * time.
 */
using UnityEngine;

public class ChargerMgr : MonoBehaviour 
{
	private float _charge;

	private static ChargerMgr _instance;

	public float Charge
	{
		get { return _charge; }
		set { _charge = value; }	
	}

	public void ResetCharge()
	{
		Charge = 0; 
	}

	public static ChargerMgr Instance
	{
		get { return _instance; }
	}

	public GameObject[] chargerGO = new GameObject[GlobalVars.NumChargerTypes];

	private void Awake()
	{
		_instance = this;

		for(int i = 0; i < chargerGO.Length; i++)
		{
			chargerGO[i].SetActive(false);
		}
	}

	/// <summary>
	/// Activating a charger runs its OnEnable, which restarts that charger; the other chargers are
	/// left as they are.
	/// </summary>
	public void ShowCharger(Const.ChargerType type)
	{
		chargerGO[(int) type].SetActive(true);
	}

	public void HideAllChargers()
	{
		for(int i = 0; i < GlobalVars.NumChargerTypes; i++)
		{
			chargerGO[i].SetActive(false);
		}
	}

	public bool IsShowing()
	{
		for(int i = 0; i < chargerGO.Length; i++)
		{
			if(chargerGO[i].activeInHierarchy)
				return true;
		}
		return false;
	}
}
