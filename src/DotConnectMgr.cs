/*
 * Runs one DotConnect pattern at a time against a countdown in unscaled time. Showing a pattern
 * picks it, turns slow motion on and starts the timer. While it shows, each frame sends held Fire1
 * presses to the hovered node and advances the timers. A node calls OnComplete when the last id is
 * reached, and the pattern then stays up for durationAfterComplete. If the countdown runs out
 * first, the player is forced idle and slow motion is turned off.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DotConnectMgr : MonoBehaviour 
{
	private static DotConnectMgr _instance;
	public static DotConnectMgr Instance
	{
		get { return _instance; }
	}
	
	private float _timer;

	private float _completeTimer;
	
	public float duration = 2f;
	
	public float durationAfterComplete = 1f;
	
	public List<DotConnect> patternsList;

	public DotConnect CurrentPattern
	{
		get 
		{
			return patternsList[activePatternId];
		}
	}

	private int activePatternId;
	
	private bool bIsShowing;
	
	public bool IsShowing
	{
		get { return bIsShowing; }
		set { bIsShowing = value; }
	}

	private bool bIsCompleted;
	
	public bool IsCompleted
	{
		get { return bIsCompleted; }
		set { bIsCompleted = value; }
	}

	public void OnComplete()
	{
		if(bIsCompleted)
			return;
		
		_completeTimer = 0;
		IsCompleted = true;
		
		if(SlowMotionMgr.Instance)
			SlowMotionMgr.Instance.InterpolateSlowMotion(false);
	}
	
	private void Awake()
	{	
		_instance = this;	
	}

	private void OnEnable()
	{	
		HideAllPatterns();
		
		ResetVars();
	}

	private void ResetVars()
	{
		bIsShowing = false;
	}
	
	private void Update()
	{
		if(IsShowing)
		{
			CheckForInput();
			
			UpdateTimers();
		}
	}

	private void UpdateTimers()
	{
		// Neither timer advances while Time.timeScale is about zero.
		if(Time.timeScale > float.Epsilon)
		{
			if(IsCompleted)
			{
				_completeTimer += Time.unscaledDeltaTime;
				
				if(_completeTimer >= durationAfterComplete)
				{
					HideCurrentPattern();
				}
			}
			else
			{
				_timer -= Time.unscaledDeltaTime;
				
				if(_timer <= 0)
				{
					if(Game.Instance)
						Game.Instance.Player.ForceIdle();
					
					HideCurrentPattern();
					
					if(SlowMotionMgr.Instance)
						SlowMotionMgr.Instance.InterpolateSlowMotion(false);
				}
			}
		}
	}

	public void HideAllPatterns()
	{
		for(int i = 0; i < patternsList.Count; i++)
		{
			patternsList[i].Show(false);
		}
	}
	
	private void HideCurrentPattern()
	{
		Show(false);
	}

	public void ShowRandomPattern()
	{
		// A pattern is only chosen while nothing is showing; otherwise Show returns early and the
		// current pattern stays.
		if(!IsShowing)
			activePatternId = UnityEngine.Random.Range(0, patternsList.Count);

		Show(true);
	}

	public void ShowPattern(Const.DotConnectType type)
	{
		// Assumes patternsList is ordered to match Const.DotConnectType.
		if(!IsShowing)
			this.activePatternId = (int)type;
		
		Show(true);
	}

	private void Show(bool bShow)
	{
		if(bShow && IsShowing)
		{
			return;
		}

		CurrentPattern.Show(bShow);
		
		IsShowing = bShow;
		
		if(bShow)
		{
			if(SlowMotionMgr.Instance)
				SlowMotionMgr.Instance.InterpolateSlowMotion(true);
			
			_timer = duration;
			
			IsCompleted = false;
		}
	}

	private void CheckForInput()
	{
		// GetButton is true on every frame the button is held, so dragging across nodes presses
		// each in turn; DotConnectNode ignores repeat presses once a node is connected.
		if(Input.GetButton("Fire1"))
		{
			if(UICamera.hoveredObject)
			{
				DotConnectNode node = UICamera.hoveredObject.GetComponent<DotConnectNode>();
			
				if(node)
				{
					node.OnPressed();
				}
			}
		}
	}
}
