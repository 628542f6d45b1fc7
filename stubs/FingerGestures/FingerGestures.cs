// Stand-in for the FingerGestures input library: add this component to one GameObject; each Update it reads UnityEngine.Input (touches, else mouse button 0) and raises the gesture events.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection
	{
		None = 0,
		Right = 1 << 0,
		Left = 1 << 1,
		Up = 1 << 2,
		Down = 1 << 3
	}

	public delegate void TapEventHandler(Vector2 fingerPos, int tapCount);
	public delegate void FingerSwipeEventHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);
	public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);
	public delegate void PinchEventHandler(Vector2 fingerPos1, Vector2 fingerPos2);
	public delegate void PinchMoveEventHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);

	public static event TapEventHandler OnTap;
	public static event FingerSwipeEventHandler OnFingerSwipe;
	public static event DragMoveEventHandler OnDragMove;
	public static event PinchEventHandler OnPinchBegin;
	public static event PinchMoveEventHandler OnPinchMove;
	public static event PinchEventHandler OnPinchEnd;

	// Distances in pixels, times in unscaled seconds.
	public float moveTolerance = 10f;
	public float tapMaxDuration = 0.5f;
	public float doubleTapInterval = 0.3f;
	public float swipeMinDistance = 50f;
	public float swipeMaxDuration = 1f;

	static FingerGestures instance;

	float clock;
	bool down, ignore, moved, pinching;
	Vector2 startPos, lastPos, pinchPos1, pinchPos2;
	float startTime, pinchDist;
	int tapCount;
	float lastTapTime = -100f;
	Vector2 lastTapPos;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(this);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		clock += Time.unscaledDeltaTime;

		int count = 0;
		Vector2 p1 = Vector2.zero, p2 = Vector2.zero, releasePos = lastPos;
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch t = Input.GetTouch(i);
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				{
					releasePos = t.position;
					continue;
				}
				if (count == 0) p1 = t.position;
				else if (count == 1) p2 = t.position;
				count++;
			}
		}
		else if (Input.GetMouseButton(0))
		{
			count = 1;
			p1 = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp(0))
			releasePos = Input.mousePosition;

		if (count >= 2)
		{
			float dist = Vector2.Distance(p1, p2);
			if (!pinching)
			{
				pinching = true;
				if (OnPinchBegin != null) OnPinchBegin(p1, p2);
			}
			else if (dist != pinchDist && OnPinchMove != null)
				OnPinchMove(p1, p2, dist - pinchDist);
			pinchDist = dist;
			pinchPos1 = p1;
			pinchPos2 = p2;
			down = true;
			ignore = true;
			return;
		}

		if (pinching)
		{
			pinching = false;
			if (OnPinchEnd != null) OnPinchEnd(pinchPos1, pinchPos2);
		}

		if (count == 1)
		{
			if (!down)
			{
				down = true;
				ignore = false;
				moved = false;
				startPos = lastPos = p1;
				startTime = clock;
			}
			else if (!ignore)
			{
				Vector2 delta = p1 - lastPos;
				if (!moved && (p1 - startPos).magnitude > moveTolerance) moved = true;
				if (moved && delta != Vector2.zero && OnDragMove != null) OnDragMove(p1, delta);
				lastPos = p1;
			}
		}
		else if (down)
		{
			down = false;
			if (!ignore) Release(releasePos);
		}
	}

	void Release(Vector2 pos)
	{
		float duration = clock - startTime;
		Vector2 move = pos - startPos;
		if (move.magnitude > moveTolerance) moved = true;

		if (!moved)
		{
			if (duration > tapMaxDuration) return;
			if (clock - lastTapTime <= doubleTapInterval && (pos - lastTapPos).magnitude <= moveTolerance * 3f) tapCount++;
			else tapCount = 1;
			lastTapTime = clock;
			lastTapPos = pos;
			if (OnTap != null) OnTap(pos, tapCount);
		}
		else if (move.magnitude >= swipeMinDistance && duration <= swipeMaxDuration)
		{
			SwipeDirection direction;
			if (Mathf.Abs(move.x) >= Mathf.Abs(move.y)) direction = move.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
			else direction = move.y > 0 ? SwipeDirection.Up : SwipeDirection.Down;
			if (OnFingerSwipe != null) OnFingerSwipe(0, startPos, direction, move.magnitude / Mathf.Max(duration, 0.001f));
		}
	}
}
