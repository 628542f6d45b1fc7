/*
 * Orbits this camera around a target transform, driven by drag, pinch and scroll input, with
 * smoothing and inertia. The input handlers only store one frame's drag or zoom amount and reset
 * the idle timer. LateUpdate then runs UpateDragMouseOrbit, which turns those amounts into angular
 * velocity and distance changes and eases the position, before the stored amounts are cleared.
 * Once the camera has been idle long enough, Auto state feeds in velocity so the view keeps
 * turning by itself. The zoom and target methods swap the target, offset and distance, and the
 * target and offset saved at start let them be restored.
 */
using UnityEngine;

[RequireComponent(typeof(UICamera))]
public class DragMouseOrbit : MonoBehaviour {
	public float targetDistance = 5.0f;

	public float xSpeed = 1.0F;
	public float ySpeed = 1.0F;

	public float yMinLimit = -20.0F;
	public float yMaxLimit = 80.0F;

	public float xMinLimit = -45.0F;
	public float xMaxLimit = 45.0F;

	public float distanceMin = 3.0f;
	public float distanceMax = 6.0f;

    public float smoothTime = 5f;

	public Vector2 targetOffset = Vector2.zero;
    public Vector2 zoomedInTargetOffset = Vector2.zero;
    public Vector2 zoomedInSpecialsTargetOffset = Vector2.zero;

    public string zoomedInBoneName = string.Empty;

    public Transform target;
    public bool useXLimit = false;

    public float offsetX = 0;
    public float offsetY = 0;

	/// <summary>
	/// Current smoothed distance; it eases toward targetDistance each frame.
	/// </summary>
	private float distance = 0;

	/// <summary>
	/// Yaw (Euler y). Note that xMinLimit/xMaxLimit clamp this value, while yMinLimit/yMaxLimit
	/// clamp rotationXAxis (pitch).
	/// </summary>
	private float rotationYAxis = 0.0F;
	private float rotationXAxis = 0.0F;

	/// <summary>
	/// Added to the angles each frame and then decayed toward zero, which gives the orbit its
	/// inertia.
	/// </summary>
	private float velocityX = 0.0F;
	private float velocityY = 0.0F;
	/// <summary>
	/// Holds input for one frame only; LateUpdate clears it after the orbit update has used it.
	/// </summary>
	private float scrollDelta = 0.0F;

	private Vector2 dragDelta = Vector2.zero;

	private Vector3 targetPosition;
    private Transform originalTarget;

    private Vector2 originalTargetOffset;

    public float pinchScaleFactor = 0.02f;

    [SerializeField]
    private bool useAutoCam = true;

    public float autoVelX = -0.4f;
    public float autoVelY = -0.4f;

    /// <summary>
    /// Seconds since the last drag, pinch or scroll; reaching Const.IdleTimeForAutoCam switches to
    /// Auto.
    /// </summary>
    private float idleTimer;

    [SerializeField]
    private bool useRandomVel = false;
    [SerializeField]
    private float randomVelTime = 2f;
    private float randomVelX;
    private float randomVelY;
    private float randomVelTimer;

    public enum CameraState
    {
        Manual,
        Auto,
        None,
    }

    private CameraState camState = CameraState.None;


    private static DragMouseOrbit _instance;
    public static DragMouseOrbit Instance
    {
        get { return _instance; }
    }

    void Awake() {
        _instance = this;
        originalTargetOffset = targetOffset;

        offsetX = targetOffset.x;
        offsetY = targetOffset.y;

        distance = targetDistance;

        GetComponent<UICamera>().eventReceiverMask = 0;
    }

	void Start ()
	{
		// Start needs target assigned. It records originalTarget, which OnZoomOut and ResetTarget
		// restore.
		targetPosition = target.position;
        originalTarget = target;
        UICamera.fallThrough = gameObject;

        // Seeding the angles from the current rotation stops the first update from snapping the
        // camera to zero angles.
        Vector3 angles = transform.eulerAngles;
		rotationYAxis = angles.y;
		rotationXAxis = angles.x;
	}

    public void OnZoomIn()
    {
        // Sets the distance to distanceMax. The offset depends on whether the special-attack
        // listener object is active in the hierarchy.
        targetDistance = distanceMax;

        if (SpecialAttackListener.Instance.gameObject.activeInHierarchy)
        {
            targetOffset = zoomedInSpecialsTargetOffset;
        }
        else
        {
            targetOffset = zoomedInTargetOffset;
        }

        // Searches only the player's direct children and compares against the lowercased child
        // name, so zoomedInBoneName must be lowercase to match. If nothing matches, target stays
        // as it is.
        if (zoomedInBoneName.Length > 0)
        {
            Transform t = AvatarSwitcherStage.Instance.Player.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (zoomedInBoneName == child.name.ToLower())
                {
                    target = child;
                    break;
                }
            }
        }
    }

    public void OnZoomOut()
    {
        // Restores the target and offset but leaves targetDistance where zoom-in put it.
        targetOffset = originalTargetOffset;
        target = originalTarget;
    }

    // Input
    void OnEnable()
    {
        // Unsubscribing in OnDisable is what stops these handlers from running while the component
        // is disabled.
        FingerGestures.OnPinchBegin += FingerGestures_OnPinchBegin;
        FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
        FingerGestures.OnPinchEnd += FingerGestures_OnPinchEnd;

        FingerGestures.OnDragMove += FingerGestures_OnDragMove;
    }

    void OnDisable()
    {
        FingerGestures.OnPinchBegin -= FingerGestures_OnPinchBegin;
        FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
        FingerGestures.OnPinchEnd -= FingerGestures_OnPinchEnd;

        FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
    }

    private bool pinching = false;

    private bool Pinching
    {
        get { return pinching; }
        set
        {
            if (pinching != value)
            {

                pinching = value;
            }
        }
    }

    public bool PinchAllowed
    {
        get { return true; }
    }

    void FingerGestures_OnPinchBegin(Vector2 fingerPos1, Vector2 fingerPos2)
    {
        if (!PinchAllowed)
            return;

        Pinching = true;

        idleTimer = 0f;
    }

    void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {
        if (Pinching)
        {
            // For example, delta 50 × 0.02 gives 1, which is subtracted from targetDistance, so a
            // positive delta brings the camera closer.
            scrollDelta = delta * pinchScaleFactor;
        }

        idleTimer = 0f;
    }

    void FingerGestures_OnPinchEnd(Vector2 fingerPos1, Vector2 fingerPos2)
    {
        if (Pinching)
        {
            Pinching = false;

        }

        idleTimer = 0f;
    }

    void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        // A drag counts only when the pointer is over this object itself, or when the hovered
        // object is inactive.
        if ((UICamera.hoveredObject == gameObject || !UICamera.hoveredObject.activeInHierarchy))
        {
            dragDelta = delta;
            idleTimer = 0f;
        }
    }

    void OnScroll(float delta)
    {
        scrollDelta = delta;
        idleTimer = 0f;
    }


    void LateUpdate()
    {
        // The update must run before the reset, or this frame's drag and scroll would be lost.
        UpateDragMouseOrbit();

        dragDelta = Vector2.zero;
        scrollDelta = 0.0f;

        // While a pinch is in progress, the idle timer is frozen and the state is not
        // re-evaluated.
        if (Pinching == false)
        {
            idleTimer += Time.deltaTime;
            if (idleTimer > Const.IdleTimeForAutoCam && useAutoCam)
            {
                SetCameraState(CameraState.Auto);
            }
            else
            {
                SetCameraState(CameraState.Manual);
            }
        }

        UpdateCameraState();

    }

    void SetCameraState(CameraState state)
    {
        if (camState == state)
            return;

        camState = state;
    }

    void UpdateCameraState()
    {
        switch (camState)
        {
            case CameraState.Auto:
                // A velocity set here is applied by the next frame's orbit update before that
                // update decays it, so the camera keeps turning at roughly autoVelX degrees per
                // frame.
                if (useRandomVel == false)
                {
                    velocityX = autoVelX;
                }
                else
                {
                    // Every randomVelTime seconds, new velocities are picked from the span between
                    // autoVelX (or autoVelY) and its negation.
                    randomVelTimer -= Time.deltaTime;
                    if(randomVelTimer <= 0)
                    {
                        randomVelTimer = randomVelTime;
                        randomVelX = Random.Range(-autoVelX, autoVelX);
                        randomVelY = Random.Range(-autoVelY, autoVelY);
                    }
                    velocityX = randomVelX;
                    velocityY = randomVelY;
                }
                
                break;
            case CameraState.Manual:
                break;
        }
    }

    public void SetNewTarget(Transform t)
    {
        target = t;
        // Switches to a close-up at distanceMin, one unit to the side, and turns auto camera off
        // until ResetTarget.
        targetOffset = new Vector3(1f, 0, 0);
        targetDistance = distanceMin;
        useAutoCam = false;
    }

    public void ResetTarget()
    {
        if (originalTarget != null)
        {
            target = originalTarget;
            targetOffset = originalTargetOffset;
            targetDistance = distanceMax;
            useAutoCam = true;
        }
    }

    void UpateDragMouseOrbit()
	{
        if (!target)
        {
            Debug.LogWarning("no target had been set");
            return;
        }

        // A non-zero hotControl means an immediate-mode GUI control owns the mouse, so the camera
        // stays still.
        if (UnityEngine.GUIUtility.hotControl != 0)
        {
            return;
        }

      
		if (Input.GetButton ("Fire1"))
		{
            // Horizontal drag is scaled by distance, so a farther camera turns more per pixel. For
            // example, a drag of 10 with xSpeed 1 at distance 5 adds 0.5 degrees per frame.
            velocityX += xSpeed * dragDelta.x * distance * 0.01f;
            velocityY += ySpeed * dragDelta.y * 0.01f;
		}

		rotationYAxis += velocityX;
		rotationXAxis -= velocityY;
        rotationXAxis = ClampAngle(rotationXAxis, yMinLimit, yMaxLimit);

        if (useXLimit)
        {
            rotationYAxis = ClampAngle(rotationYAxis, xMinLimit, xMaxLimit);
        }

		Quaternion fromRotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0.0f);
		Quaternion toRotation = fromRotation;

        // Example: targetDistance 5 with scrollDelta 3 gives 2, which is clamped up to distanceMin
        // 3.
        targetDistance = Mathf.Clamp(targetDistance - scrollDelta, distanceMin, distanceMax);
        // t = deltaTime × smoothTime. At 60 fps with smoothTime 5 that is about 0.083, so each
        // frame closes roughly 8% of the remaining gap.
        distance = Mathf.Lerp(distance, targetDistance, Time.deltaTime * smoothTime);

        offsetX = Mathf.Lerp(offsetX, targetOffset.x, Time.deltaTime * smoothTime);
        offsetY = Mathf.Lerp(offsetY, targetOffset.y, Time.deltaTime * smoothTime);

		Vector3 negDistance = new Vector3(0.0f, 0.0F, -distance);
        targetPosition = Vector3.Lerp(targetPosition, target.position, Time.deltaTime*smoothTime);

        // transform.right and transform.up still hold the previous frame's rotation here, because
        // the new rotation is assigned only below.
        Vector3 position = toRotation * negDistance + targetPosition + transform.right*offsetX  + transform.up*offsetY;
        // Keeps the camera no lower than world height 0.6.
        if (position.y < 0.6f)
            position.y = 0.6f;

		transform.rotation = toRotation;
		transform.position = position;

        velocityX = Mathf.Lerp(velocityX, 0, Time.deltaTime *smoothTime);
        velocityY = Mathf.Lerp(velocityY, 0, Time.deltaTime *  smoothTime);

	}

	public static float ClampAngle (float angle, float min, float max)
	{
		// Wraps by one 360 only, then clamps. For example, -370 becomes -10, which lies inside
		// -20..80.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		
		return Mathf.Clamp(angle, min, max);
	}
}
