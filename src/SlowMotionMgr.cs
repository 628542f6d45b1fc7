using UnityEngine;

/// <summary>
/// Eases Time.timeScale down to a slow rate while a timing prompt or gesture is up, and back to 1
/// after. The easing counts real time and holds while time is stopped (pause, tutorial popups).
/// </summary>
public class SlowMotionMgr : MonoBehaviour
{
	/// <summary>
	/// The slow rate used when a caller gives none.
	/// </summary>
	public float slowTimeScale = 0.1f;
	/// <summary>
	/// Real seconds to ease the whole way between 1 and 0.
	/// </summary>
	public float interpolationTime = 0.25f;

	private bool inSlowMotion;
	private float targetTimeScale;
	private float goalTimeScale = 1f;
	private bool interpolating;

	/// <summary>
	/// True from a request for slow motion until it is released or cancelled.
	/// </summary>
	public bool InSlowMotion
	{
		get { return inSlowMotion; }
	}

	/// <summary>
	/// The slow rate of the last request; the pause menu resumes at it while in slow motion.
	/// </summary>
	public float TargetTimeScale
	{
		get { return targetTimeScale; }
	}

	private static SlowMotionMgr _instance;
	public static SlowMotionMgr Instance { get { return _instance; } }

	void Awake()
	{
		_instance = this;
		targetTimeScale = slowTimeScale;
	}

	public void InterpolateSlowMotion(bool slow)
	{
		InterpolateSlowMotion(slow, slowTimeScale);
	}

	/// <summary>
	/// true eases into slow motion at timeScale (the radar asks for 0.01), false eases back to 1.
	/// </summary>
	public void InterpolateSlowMotion(bool slow, float timeScale)
	{
		inSlowMotion = slow;
		if (slow)
		{
			targetTimeScale = timeScale;
		}
		goalTimeScale = slow ? targetTimeScale : 1f;
		interpolating = true;
	}

	/// <summary>
	/// Drops slow motion at once: normal speed, unless time is stopped (the pause owns that).
	/// </summary>
	public void CancelSlowMotion()
	{
		inSlowMotion = false;
		interpolating = false;
		goalTimeScale = 1f;
		if (Time.timeScale > float.Epsilon)
		{
			Time.timeScale = 1f;
		}
	}

	void Update()
	{
		if (!interpolating || Time.timeScale <= float.Epsilon)
		{
			return;
		}

		float step = (interpolationTime > 0f) ? Time.unscaledDeltaTime / interpolationTime : 1f;
		Time.timeScale = Mathf.MoveTowards(Time.timeScale, goalTimeScale, step);
		if (Time.timeScale == goalTimeScale)
		{
			interpolating = false;
		}
	}
}
