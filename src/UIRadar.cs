/*
 * Runs a timed aiming gesture. A vertical line sweeps across the screen; the first tap freezes it
 * and starts a horizontal line, and the second tap places a crosshair where the two lines meet.
 * The crosshair's collision check decides success, and either way the result holds for
 * durationAfterComplete before the radar hides. If duration runs out first, not counting time a
 * gesture tutorial was showing, the attempt fails and the player is forced idle. Slow motion is on
 * while the radar shows, and off once it completes or hides.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIRadar : MonoBehaviour 
{
	public Const.GestureType gestureType;

	public GestureTutorial gestureTutorial;

	private float _timerOnTutorial;

	private bool _isShowingTutorial;

	public GameObject radarGO;

	public GameObject radarArcGO;
	
	public GameObject radarCrosshairGO;
	
	public GameObject radarVerticalLineGO;
	
	public GameObject radarHorizontalLineGO;

	public Color defaultColor;
	
	public Color lockedColor;
	
	public float rotSpeed = -300;	
	
	public Vector2 linesSpeedRange = new Vector2(0.5f, 0.8f);
	
	private float verticalSpeedMult = 1.4f;
	
	public float duration = 5f;

	private RadarState _radarState;

	private float _timer;

	private float _radarRandomOffset;
	
	private float _interpolationFactor;

	private float _screenWidth;
	
	private float _screenHeight;

	private float _completeTimer;

	public float _lineWidth = 10f;

	private Vector3[] _edgesPos = new Vector3[4];
	
	public float durationAfterComplete = 1f;
	
	private bool bIsCompleted;
	public bool IsCompleted
	{
		get { return bIsCompleted; }
		set { bIsCompleted = value; }
	}

	private bool bIsShowing;
	
	public bool IsShowing
	{
		get { return bIsShowing; }
	}

	private void Awake()
	{
		_screenWidth = Screen.width;

		_screenHeight = Screen.height;

		// Edge positions are cached once from the screen size at Awake and indexed by each
		// ScreenEdge's int value.
		for(int i = 0; i < System.Enum.GetValues(typeof(ScreenEdge)).Length; i++)
		{
			ScreenEdge edge = (ScreenEdge) i;
			_edgesPos[i] = GetEdgePos(edge);
		}

		// Starts hidden, which also turns slow motion off.
		ShowRadar(false);
	}
	
	private void Update()
	{
		UpdateTimers();
		UpdateWidgets();
		ProcessInput();
	}

	private void UpdateTimers()
	{
		if(_isShowingTutorial)
		{
			_timerOnTutorial += Time.unscaledDeltaTime;
		}

		if(IsCompleted)
		{
			_completeTimer += Time.unscaledDeltaTime;
			
			if(_completeTimer >= durationAfterComplete)
			{
				ShowRadar(false);
			}
		}
		else if(_radarState >= 0)
		{
			// Sweep speed rises with round progress, from 0.5 to 0.8 by default, and the
			// horizontal line moves 1.4 times faster.
			ObscuredFloat linesSpeed = Mathf.Lerp(linesSpeedRange.x, linesSpeedRange.y, GlobalVars.Instance.GetRoundsProgress());
			
			ObscuredFloat speedMult = 1f;
			
			if(_radarState == RadarState.HorizontalLine)
			{
				speedMult = verticalSpeedMult;
			}
			
			// PingPong bounces the factor between 0 and 1. Example: timer 0.5, offset 0.3 and
			// speed 0.5 give 0.4 for the vertical line and 0.56 for the horizontal one.
			_interpolationFactor = Mathf.PingPong((_timer + _radarRandomOffset) * linesSpeed * speedMult, 1f);

			_timer += Time.unscaledDeltaTime;
			
			// Time spent while the tutorial was up is subtracted, and no timeout happens while it
			// is showing.
			if((_timer - _timerOnTutorial) >= duration && !_isShowingTutorial)
			{
				OnComplete(false);
			}
		}

		// Read after the checks above, so those checks see the previous frame's tutorial state.
		_isShowingTutorial = gestureTutorial && gestureTutorial.IsShowingTutorial();
	}

	private void UpdateWidgets()
	{
		// Update rotating arc
		if(_radarState != RadarState.Target && _radarState != RadarState.Finished)
		{
			UpdateArcRotation();
		}
		
		// Update moving lines
		if(_radarState == RadarState.VerticalLine)
		{
			UpdateVerticalLinePos();
		}
		else if(_radarState == RadarState.HorizontalLine)
		{
			UpdateHorizontalLinePos();
		}
	}

	private void ProcessInput()
	{
		if(Input.GetButtonDown("Fire1"))
		{
			switch(_radarState)
			{
			// Only the two sweeping states react to taps, so extra taps after the crosshair is
			// placed do nothing.
			case RadarState.VerticalLine:
			case RadarState.HorizontalLine:
				NextState();
				break;
				
			default:
				break;
			}
		}
	}

	private void OnComplete(bool bSuccess)
	{
		// Only the first result counts; later calls return here.
		if(bIsCompleted)
			return;
		
		_completeTimer = 0;
		IsCompleted = true;
		
		if(!bSuccess && Game.Instance)
		{
			Game.Instance.Player.ForceIdle();
		}
		
		if(SlowMotionMgr.Instance)
			SlowMotionMgr.Instance.InterpolateSlowMotion(false);
	}

	/// <summary>
	/// Offsets the position from the centre by half the screen size less half the line width. A
	/// 1080-wide screen with line width 10 puts Left at x = -535 and Right at +535.
	/// </summary>
	private Vector3 GetEdgePos(ScreenEdge screenEdge)
	{
		Vector3 pos = Vector3.zero;
		
		switch(screenEdge)
		{
		case ScreenEdge.Left:
			pos.x -= (_screenWidth/2f - _lineWidth/2f);
			break;

		case ScreenEdge.Right:
			pos.x += (_screenWidth/2f - _lineWidth/2f);
			break;

		case ScreenEdge.Top:
			pos.y -= (_screenHeight/2f - _lineWidth/2f);
		break;

		case ScreenEdge.Bottom:
			pos.y += (_screenHeight/2f - _lineWidth/2f);
		break;

		default:
			Debug.LogError("invalid screen edge " + screenEdge.ToString());
		break;
		}

		return pos;
	}

	private void ResetVars()
	{
		radarVerticalLineGO.transform.position = _edgesPos[(int) ScreenEdge.Left];

		radarHorizontalLineGO.transform.position = _edgesPos[(int) ScreenEdge.Top]; 

		_interpolationFactor = 0;

		_timer = 0;

		_completeTimer = 0;

		IsCompleted = false;

		_isShowingTutorial = false;

		HideAllWidgets();

		// Entering VerticalLine picks a new random offset, may show the tutorial and activates the
		// vertical line.
		SetRadarState(RadarState.VerticalLine);
	}

	public void ShowRadar(bool bShow)
	{
		bIsShowing = bShow;

		if(bShow)
		{
			ResetVars();

			gameObject.SetActive(true);
		}
		else 
		{
			SetRadarState(RadarState.Finished);

			gameObject.SetActive(false);
		}

		if(SlowMotionMgr.Instance)
		{
			if(bShow)
			{
				SlowMotionMgr.Instance.InterpolateSlowMotion(bShow, 0.01f);
			}
			else 
			{
				SlowMotionMgr.Instance.InterpolateSlowMotion(bShow);
			}
		}
	}
	
	private void NextState()
	{
		RadarState nextState = RadarState.Finished;
		switch(_radarState)
		{
		case RadarState.Init:
			nextState = RadarState.VerticalLine;
			break;

		case RadarState.VerticalLine:
			nextState = RadarState.HorizontalLine;
			break;

		case RadarState.HorizontalLine:
			nextState = RadarState.Target;
			break;
		
		case RadarState.Target:
			nextState = RadarState.Finished;
			break;
			
		default:
			Debug.LogError("undefined radar state " + _radarState.ToString());
			break;
		}
		
		SetRadarState(nextState);
	}
	
	private void SetRadarState(RadarState radarState)
	{
		_radarState = radarState;
		
		switch(radarState)
		{
		case RadarState.Init:
		break;
		case RadarState.VerticalLine:
			_radarRandomOffset = UnityEngine.Random.Range(0f, 1f);

			if(gestureTutorial)
			{
				gestureTutorial.ShowTutorial(!GlobalVars.Instance.GetHasShownGestureTutorial(gestureType));
				_timerOnTutorial = 0;
			}

			radarVerticalLineGO.SetActive(true);
		break;
		case RadarState.HorizontalLine:
			_radarRandomOffset = UnityEngine.Random.Range(0f, 1f);
			radarHorizontalLineGO.SetActive(true);
		break;
		case RadarState.Target:
			// The crosshair takes the frozen x of the vertical line and the frozen y of the
			// horizontal one. The result is decided in this same call, so Target never waits for
			// input.
			radarCrosshairGO.transform.localPosition = 
				new Vector3(radarVerticalLineGO.transform.localPosition.x, 
						    radarHorizontalLineGO.transform.localPosition.y, 
						    0f);
			
			radarCrosshairGO.SetActive(true);
			
			if(radarCrosshairGO.GetComponent<UIWidgetDetectCollisionAgainstTag>().Hit)
			{
				OnComplete(true);
			}
			else 
			{
				OnComplete(false);
			}
		break;
		case RadarState.Finished:
			HideAllWidgets();
		break;
		default:
			Debug.LogError("undefined radar state " + _radarState.ToString());
		break;
		}
	}

	private void HideAllWidgets()
	{
		radarVerticalLineGO.SetActive(false);
		radarHorizontalLineGO.SetActive(false);
		radarCrosshairGO.SetActive(false);
	}

	// Update methods
	private void UpdateArcRotation()
	{
		// Turns the arc 300 degrees per second of unscaled time by default, so its speed does not
		// depend on slow motion.
		radarArcGO.transform.Rotate(0f, 0f, rotSpeed * Time.unscaledDeltaTime);
	}
	
	private void UpdateHorizontalLinePos()
	{
		radarHorizontalLineGO.transform.localPosition = 
			Vector3.Lerp(_edgesPos[(int) ScreenEdge.Top], 
						 _edgesPos[(int) ScreenEdge.Bottom], 
						 _interpolationFactor);	
	}

	private void UpdateVerticalLinePos()
	{
		radarVerticalLineGO.transform.localPosition = 
			Vector3.Lerp(_edgesPos[(int) ScreenEdge.Left], 
						 _edgesPos[(int) ScreenEdge.Right], 
						 _interpolationFactor);
	}
}
