/*
 * Drives one timing minigame: a pie whose marker moves while the player waits to tap.
 * ShowTimingMechanic activates it and triggers the slide-in animation. ShowNeedle then starts a
 * countdown and the ramp-up sound, and places the marker at random. Update lets the marker run
 * only while the animator is in or entering idle, forwards taps to the HUD, and turns an overlong
 * wait into a forced late miss. Each rating passes through OnButtonPress, which updates the shared
 * hit streak and the pie stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[RequireComponent(typeof(TimingMechanicHashIDs))]
public class TimingMechanicAction : MonoBehaviour
{
	public Const.TimingMechanicType timingMechanicType;
	public TimingMechanicTutorial timingBarTutorial;
	
	#region private vars
	Animator animator;
	TimingMechanicHashIDs hash;
    PieDrawerBase pieDrawer;
    PieButtonStage pieStage;
    PieRampUpSfx pieRampUpSfx;
	float overrunTimer = 0.0f;
	/// <summary>
	/// Animator state and normalized time are captured by OnPause so that OnResume can restart the
	/// same state from the same point.
	/// </summary>
	float timeOnPause = 0.0f;
	int stateOnPause = 0;
    UIWidget[] widgets;
	
	public UIPieMarkerBase marker;
    /// <summary>
    /// True from ShowNeedle until the next StopCountdown. While it is set, Update adds unscaled
    /// time to waitingForTapTimer.
    /// </summary>
    bool bWaitingForTap;
    float waitingForTapTimer;
	#endregion private vars
	
    static TimingMechanicAction _instance;
    public static TimingMechanicAction Instance
    {
        get
        {
            return _instance;
        }
    }
	
	void Awake()
	{
        // The most recently awakened instance becomes Instance, so with several mechanics in the
        // scene only the last one is reachable this way.
        _instance = this;
		animator = GetComponent<Animator>();
		hash = GetComponent<TimingMechanicHashIDs>();
        widgets = GetComponentsInChildren<UIWidget>();
        pieDrawer = GetComponent<PieDrawerBase>();
        pieRampUpSfx = GetComponent<PieRampUpSfx>();
        pieStage = GetComponent<PieButtonStage>();
		
		HideNeedle();
	}
	
	void Start()
	{
		UICamera.fallThrough = gameObject;
	}

    void ResetGestures()
    {
        if (SwiperMgr.Instance)
        {
            SwiperMgr.Instance.ResetCharge();
        }

        if (ChargerMgr.Instance)
        {
            ChargerMgr.Instance.ResetCharge();
        }
    }

	public void ResetVars()
	{
        if (animator)
        {
            animator.Play(hash.hiddenState);
        }
        // Resetting any one mechanic zeroes the streak that all of them share on the manager.
        TimingMechanicMgr.Instance.NumGoodOrPerfectHits = 0;

        ResetGestures();
		StopCountdown();
    }
	
	void SetMarkerAtRandom()
	{
		marker.SetAtRandom();
	}

    public void OnPause()
    {
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        stateOnPause = info.nameHash;
        timeOnPause = info.normalizedTime;
    }

    public void OnResume()
    {
        animator.Play(stateOnPause, 0, timeOnPause);
    }
	
	//show timing circle
	public void ShowTimingMechanic()
	{
        gameObject.SetActive(true);
        ResetGestures();
        SlideIn();

        if (SlowMotionMgr.Instance)
        {
            SlowMotionMgr.Instance.InterpolateSlowMotion(true);
        }
	}
	
	//make the needle active
	public void ShowNeedle()
	{
        if (timingBarTutorial)
        {
            // The tutorial appears, and pauses the game, only if it has not yet been shown for
            // this mechanic type.
            timingBarTutorial.ShowTutorial(!GlobalVars.Instance.GetHasShownTimingMechanicsTutorial(timingMechanicType));
        }
        StartCountdown();

        if (pieRampUpSfx)
        {
            pieRampUpSfx.PlaySfx();
        }
		
        SetMarkerAtRandom();
        // lets have a delayed call so needle will show properly after a scale transition
        StartCoroutine(DelayedActiveNeedle());
	}

    IEnumerator DelayedActiveNeedle()
    {
        yield return new WaitForEndOfFrame();
        marker.gameObject.SetActive(true);//show needle
    }
	
	//make the needle inactive
	public void HideNeedle()
	{
		StopCountdown();

        if (marker)
        {
            marker.gameObject.SetActive(false);
        }
        else
        {
            Debug.LogWarning("could not find marker(needle) "+name);
        }
       
	}

    void StartCountdown()
    {
        bWaitingForTap = true;
        waitingForTapTimer = 0.0f;
    }

    void StopCountdown()
    {
        bWaitingForTap = false; 
        waitingForTapTimer = 0.0f;

        if (pieRampUpSfx)
        {
            pieRampUpSfx.StopSfx();
        }
    }
	
	public void SlideIn()
	{
        HideNeedle();

        if (pieDrawer)
        {
            pieDrawer.UpdatePieTextures();
        }

        if (animator)
        {
            animator.SetBool(hash.slideInBool, true);
        }
	}
	
	public void SlideOut()
	{
        OnButtonPress();
        gameObject.SetActive(false);
	}
	
    public void HideWidgets()
    {
        // This deactivates the object as well as disabling the widgets. ShowWidgets only
        // re-enables the widgets, so the object has to be shown separately.
        gameObject.SetActive(false);
        for (int i = 0; i < widgets.Length; i++)
        {
            widgets[i].enabled = false;
        }
    }

    public void ShowWidgets()
    {
        for (int i = 0; i < widgets.Length; i++)
        {
            widgets[i].enabled = true;
        }
    }
	
	void Update()
	{
        if (Game.Instance && Game.Instance.paused)
        {
            return;
        }

		// A tap reaches the HUD only if the marker was active as of the previous frame, since
		// IsActive is refreshed just below.
		if (marker.IsActive && Input.GetButtonDown("Fire1") && HudListener.Instance)
		{
			HudListener.Instance.OnRightButton(gameObject);
		}
		
        if (IsPlayingAnimation(hash.idleState))
		{
            if (marker)
            {
                marker.IsActive = true;
            }
		}
        else
        {
            if (marker)
            {
                marker.IsActive = false;
            }
        }

        if (!bWaitingForTap)
        {
            return;
        }

        // A zero time scale, such as while a tutorial popup is open, freezes the countdown even
        // though the countdown runs on unscaled time.
        if (Time.timeScale <= float.Epsilon)
        {
            return; //game pause
        }

        // Unscaled time keeps the limit in real seconds despite slow motion. For example, with a
        // duration of 2 the timeout fires on the first frame where the total reaches 2.
        waitingForTapTimer += Time.unscaledDeltaTime;
        if (PieRampUpSfx.Instance && waitingForTapTimer >= PieRampUpSfx.Instance.duration)
        {
            // Rated once, as a Miss: the streak drops by one, but never below zero.
            OnButtonPress(true);
            gameObject.SetActive(false);
            ButtonFeedbackMgr.Instance.ShowFeedback(Const.TimingState.Late);
            Game.Instance.PlayAction(Const.TimingState.Late);
            SlowMotionMgr.Instance.InterpolateSlowMotion(false);

            const string EVENT = "OnAttack";
            string roundId = GlobalVars.Instance ? GlobalVars.Instance.RoundId.ToString() : "-1";
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("Stage", "TimeOut");
            parameters.Add("RoundId", roundId);
            FlurryAnalytics.Instance().LogEvent(EVENT, parameters);
        }
	}

    void LateUpdate()
    {
        // Both bools are cleared every frame after the animator has run, so setting one to true
        // acts for a single frame, like a trigger.
        animator.SetBool(hash.slideInBool, false);
        animator.SetBool(hash.slideOutBool, false);
    }

    void OnButtonPress(bool forceMiss = false)
	{
        StopCountdown();
        
        // The pie drawer classifies the marker's transform. forceMiss overrides that result, but
        // the lookup still runs.
        Const.PieTimingState pieState = pieDrawer.GetPieTimingState(marker.transform);
        if (forceMiss)
        {
            pieState = Const.PieTimingState.Miss;
        }

        // Good or Perfect adds one to the streak and resets the HUD tap times. Miss subtracts one
        // with a floor of zero, so 3 becomes 2 and 0 stays 0. Any other state leaves the streak
        // alone but still sets the stage.
        switch (pieState)
        {
            case Const.PieTimingState.Good:
            case Const.PieTimingState.Perfect:
                HudListener.Instance.ResetTapTimes();
                TimingMechanicMgr.Instance.NumGoodOrPerfectHits++;
                break;
            case Const.PieTimingState.Miss:
                TimingMechanicMgr.Instance.NumGoodOrPerfectHits--;
                if (TimingMechanicMgr.Instance.NumGoodOrPerfectHits < 0)
                {
                    TimingMechanicMgr.Instance.NumGoodOrPerfectHits = 0;
                }
                break;
        }

        pieStage.SetStage(pieState);
    }

    public bool CanPlayChargeSfx()
    {
        return false;
    }

	public bool InTransition()
	{
		return animator.IsInTransition(0);
	}
	
	public bool IgnoreTap()
	{
        // A tap is ignored unless the animator is in or entering idle and the marker is flagged
        // active.
        if (!IsPlayingAnimation(hash.idleState) || !marker.IsActive)
			return true;
		
		return false;
	}
	
    bool IsPlayingAnimation(int state)
	{
		// True when the current state matches, or when a transition is heading to that state, so a
		// transition's target counts as playing early.
		if (animator.GetCurrentAnimatorStateInfo(0).nameHash == state)
			return true;
		
		if (InTransition() && IsNextAnimation(state))
			return true;
		
		return false;
	}
	
    public bool IsNextAnimation(int state)
	{
		if (animator.GetNextAnimatorStateInfo(0).nameHash == state)
			return true;
	
		return false;
	}
}
