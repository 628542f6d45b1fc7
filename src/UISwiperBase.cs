/*
 * Base class for an on-screen swipe prompt. While enabled, it listens for swipes in its set
 * direction, and each matching swipe adds to a charge that sets the sound pitch and is copied to
 * SwiperMgr. Enabling the swiper starts slow motion through SlowMotionMgr, and a full charge ends
 * it. Once duration seconds of unscaled time pass, the swiper hides itself and logs a Flurry
 * event; if nothing was charged, it forces the player idle. Subclasses extend the activation step
 * and the per-frame asset update.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public abstract class UISwiperBase : MonoBehaviour {

	public int numCharges = 1;

	public AudioClip sfxAudioClip;
	public Vector2 sfxPitchRange = new Vector2(1.0f, 3.0f);
	public Vector2 damageRange = new Vector2(100.0f,180.0f);
	public float duration = 1.5f;
	protected float time;
    protected float charge;
    private UILabel label;
	protected bool bCanTap = false;
	
	public FingerGestures.SwipeDirection swipeDirection;
	public Const.SwiperType swiperType;
	
	private bool bDidSwipe = false;
	
	private void OnEnable()
	{
		FingerGestures.OnFingerSwipe += FingerGestures_OnFingerSwipe;
        OnActivateSwiper();
	}
	
	private void OnDisable()
	{
		FingerGestures.OnFingerSwipe -= FingerGestures_OnFingerSwipe;
	}
	
	/// <summary>
	/// Only records the swipe here. The charge is applied in the next Update, where the bCanTap and
	/// paused-time checks apply.
	/// </summary>
	private void FingerGestures_OnFingerSwipe(int fingerIndex, Vector2 startPos,
		FingerGestures.SwipeDirection direction, float velocity)
	{
		if(swipeDirection == direction)
		{
			bDidSwipe = true;
		}
	}

	private void Awake ()
	{
		label = GetComponentInChildren<UILabel>();
	}	
	
	private void Update()
	{
		ProcessInput();
		UpdateAssets();
	}

	private void DoCharge()
    {
		if(bDidSwipe)
		{
			bDidSwipe = false;

			// With numCharges set to 3, each swipe adds a third. Clamp01 keeps extra swipes from
			// pushing the charge past 1.
			charge += (1.0f / numCharges);
			charge = Mathf.Clamp01(charge);

			SwiperMgr.Instance.Charge = charge;

			GetComponent<AudioSource>().PlayOneShot(sfxAudioClip);
			GetComponent<AudioSource>().pitch = Mathf.Lerp(sfxPitchRange.x,sfxPitchRange.y,charge);

			if(charge == 1.0f)
			{
				OnCompleteCharge();
			}
		}
    }
	
	public void OnCompleteCharge()
	{
		bCanTap = false;

		if(SlowMotionMgr.Instance)
			SlowMotionMgr.Instance.InterpolateSlowMotion(false);
	}
	
	protected virtual void OnActivateSwiper()
	{
		bCanTap = true;
		bDidSwipe = false;

		time = 0.0f;
		charge = 0.0f;

		if(numCharges > 1)
			label.text = "Rapid ";
		else
			label.text = string.Empty;
		
		label.text += "Swipe " + swipeDirection + "!";
		
		if(SlowMotionMgr.Instance)
			SlowMotionMgr.Instance.InterpolateSlowMotion(true);
	}
	
	public void OnDeactivateSwiper()
	{
		bCanTap = false;
		
		gameObject.SetActive(false);

		if(GlobalVars.Instance != null)
		{
			string eventName = "Game-Swiper";

			var flurryEvent = new System.Collections.Generic.Dictionary<string, string>();
			flurryEvent.Add("Swipe" + swipeDirection, (charge > 0.0f).ToString());
			flurryEvent.Add("SelectedPlayer", GlobalVars.Instance.SelectedTBData.champion.ToString());
			flurryEvent.Add("SelectedSpecial", HudSpecialButtonListener.Instance.SelectedSpecial.ToString());
			int chargeFactor = (int)(charge *100);
			flurryEvent.Add("ChargeFactor", chargeFactor.ToString());
			flurryEvent.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
			flurryEvent.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());

			FlurryAnalytics.Instance().LogEvent(eventName, flurryEvent);
		}
		
		// A full charge has already ended slow motion in OnCompleteCharge, so only a partial or
		// empty charge restores it here.
		if(charge < 1.0f)
		{
			if(SlowMotionMgr.Instance)
				SlowMotionMgr.Instance.InterpolateSlowMotion(false);
			
			if(charge == 0.0f)
				Game.Instance.Player.ForceIdle();
		}
	}

	private void ProcessInput()
	{
		// While time scale is zero, both the timer and swipe handling are frozen. Otherwise the
		// timer uses unscaled time, so slow motion does not lengthen the duration.
		if(Time.timeScale <= float.Epsilon)
			return;
		
		if(bCanTap && bDidSwipe)
		{
			DoCharge();
		}

		this.time += Time.unscaledDeltaTime;
        if (this.time > duration)
        {
            OnDeactivateSwiper();
            return;
        }
    }
    
	protected virtual void UpdateAssets()
	{
		if(charge == 1)
		{
			label.text = LocalizationMgr.Instance.GetTextValue("Hud.Gestures.Nice");
		}
	}
}
