// Stand-in for the FingerGestures input library: add this component to one GameObject; each Update it reads UnityEngine.Input (mouse button 0: one finger, so no pinch) and raises the gesture events.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection { None, Right, Left, Up, Down }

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
	const float moveTolerance = 10f;
	const float tapMaxDuration = 0.5f;
	const float doubleTapInterval = 0.3f;
	const float swipeMinDistance = 50f;
	const float swipeMaxDuration = 1f;

	static FingerGestures instance;

	float clock;
	bool down, moved;
	Vector2 startPos, lastPos;
	float startTime;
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

		Vector2 releasePos = lastPos;
		if (Input.GetMouseButton(0))
		{
			Vector2 p1 = Input.mousePosition;
			if (!down)
			{
				down = true;
				moved = false;
				startPos = lastPos = p1;
				startTime = clock;
			}
			else
			{
				Vector2 delta = p1 - lastPos;
				if (!moved && (p1 - startPos).magnitude > moveTolerance) moved = true;
				if (moved && delta != Vector2.zero && OnDragMove != null) OnDragMove(p1, delta);
				lastPos = p1;
			}
			return;
		}
		if (Input.GetMouseButtonUp(0))
			releasePos = Input.mousePosition;
		if (down)
		{
			down = false;
			Release(releasePos);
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
			// The finger index is always 0 and the start position is the mouse press point; the
			// FingerGestures library passes the index of whichever touch finger swiped.
			if (OnFingerSwipe != null) OnFingerSwipe(0, startPos, direction, move.magnitude / Mathf.Max(duration, 0.001f));
		}
	}
}
