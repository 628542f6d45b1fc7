/*
 * Rapid-tap charger. Enabling it resets the charge, shows a tap prompt and starts slow motion.
 * Each Fire1 tap adds 1/numCharges, passes the value to ChargerMgr and raises the sound pitch, and
 * a full charge stops further taps. After duration seconds of unscaled time the charger hides
 * itself, logs an analytics event and, if not full, ends slow motion.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public abstract class UIChargerBase : MonoBehaviour 
{
	public int numCharges = 20;

	public UILabel damageLabel;
	
	public Vector2 sfxPitchRange = new Vector2(1, 3);
	
	public Vector2 damageRange = new Vector2(100, 180); 

	public float duration = 2.5f;

	protected float charge;

	public AudioClip sfxAudioClip;

	protected float time;
	
	protected bool bCanTap;
	
	public Const.ChargerType chargerType;
	
	private AudioSource audioSrc;

	private void Awake()
	{
		audioSrc = GetComponent<AudioSource>();
	}
	
	private void OnEnable()
	{
		OnActivateCharger();
	}

	private void Update()
	{
		ProcessInput();
		
		UpdateAssets();
	}

	private void DoCharge()
	{
		// With numCharges 20 each tap adds 0.05, so 20 taps fill it; the clamp keeps charge within
		// 0..1.
		charge += 1f / numCharges;
		charge = Mathf.Clamp01(charge);
		
		ChargerMgr.Instance.Charge = charge;
		
		audioSrc.PlayOneShot(sfxAudioClip);
		audioSrc.pitch = Mathf.Lerp(sfxPitchRange.x, sfxPitchRange.y, charge);

		if(charge == 1f)
		{
			OnCompleteCharge();
		}
	}

	public void OnCompleteCharge()
	{
		bCanTap = false;
		
		if(SlowMotionMgr.Instance)
			SlowMotionMgr.Instance.InterpolateSlowMotion(false);
	}
	
	protected virtual void OnActivateCharger()
	{
		bCanTap = true;
		
		time = 0;
		
		charge = 0;
		
		damageLabel.text = LocalizationMgr.Instance.GetTextValue("Hud.Charger.RapidTap");
		
		if(SlowMotionMgr.Instance)
			SlowMotionMgr.Instance.InterpolateSlowMotion(true);
	}

	public void OnDeactivateCharger()
	{
		bCanTap = false;

		gameObject.SetActive(false);

		if(GlobalVars.Instance)
		{
			string eventId = "Game-Charger";
			Dictionary<string, string> chargerParams = new Dictionary<string, string>();
			chargerParams.Add("SelectedPlayer", GlobalVars.Instance.SelectedTBData.champion.ToString());
			chargerParams.Add("SelectedSpecial", HudSpecialButtonListener.Instance.SelectedSpecial.ToString());
			// Sent as a whole percent: a charge of 0.55 gives 55.
			int chargeInt = (int) (charge * 100);
			chargerParams.Add("ChargeFactor", chargeInt.ToString());
			chargerParams.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
			chargerParams.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());

			FlurryAnalytics.Instance().LogEvent(eventId, chargerParams, false);
		}
		
		if(charge < 1f)
		{
			if(SlowMotionMgr.Instance)
				SlowMotionMgr.Instance.InterpolateSlowMotion(false);
			
			// A charger left with no taps also forces the player idle.
			if(charge == 0)
				Game.Instance.Player.ForceIdle();
		}
	}

	private void ProcessInput()
	{
		// Neither input nor the timer advances while Time.timeScale is about zero.
		if(Time.timeScale > float.Epsilon)
		{
			if(bCanTap && Input.GetButtonDown("Fire1"))
			{
				DoCharge();
			}
			
			time += Time.unscaledDeltaTime;
			
			if(time > duration)
			{
				OnDeactivateCharger();
			}
		}
	}
	
	protected virtual void UpdateAssets()
	{
		int damage = (int) Mathf.Lerp(damageRange.x, damageRange.y, charge);
		// A charge of 0.5 with range 100..180 gives 140, shown as "140% " plus the localized word.
		// This replaces the prompt set on activation.
		damageLabel.text = damage.ToString("000") + "% " + LocalizationMgr.Instance.GetTextValue("Hud.Charger.Damage");
	}
}
