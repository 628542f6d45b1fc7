using UnityEngine;

/// <summary>
/// Frames both fighters with the main camera. It keeps a pivot at the centre of their bounds
/// (BoundsDetector), turned like the framing target and pulled back by distFactor times the distance
/// at which those bounds fill the view; SmoothFollow eases the camera to the pivot plus its offset.
/// Idle holds the camera; IntroTrombone runs CameraTromboneFx's swoop, which ends in FollowPlayers.
/// </summary>
[RequireComponent (typeof(Camera))]
[RequireComponent (typeof(SmoothFollow))]
[RequireComponent (typeof(BoundsDetector))]
public class AutoFrameCamera : MonoBehaviour {
	public CameraState cameraState = CameraState.Idle;
	/// <summary>
	/// Share of the fitting distance the camera keeps; the intro eases it from small to OriginalFactor.
	/// </summary>
	public float distFactor = 1.0f;

	private float originalFactor;
	private Transform pivot;
	private Camera _camera;
	private SmoothFollow _smoothFollow;
	private BoundsDetector _boundsDetector;

	/// <summary>
	/// distFactor as set in the scene.
	/// </summary>
	public float OriginalFactor {
		get { return originalFactor; }
	}

	private static AutoFrameCamera _instance;
	public static AutoFrameCamera Instance { get { return _instance; } }

	void Awake () {
		_instance = this;
		_camera = GetComponent<Camera>();
		_smoothFollow = GetComponent<SmoothFollow>();
		_boundsDetector = GetComponent<BoundsDetector>();
		originalFactor = distFactor;

		pivot = new GameObject(name + "Pivot").transform;
		_smoothFollow.followTransform = pivot;
	}

	void OnDestroy () {
		if (pivot) {
			Destroy(pivot.gameObject);
		}
	}

	/// <summary>
	/// New round: back to the scene's framing target and factor, holding until the intro starts.
	/// </summary>
	public void ResetVars () {
		_boundsDetector.ResetVars();
		distFactor = originalFactor;
		cameraState = CameraState.Idle;
	}

	void LateUpdate () {
		if (cameraState == CameraState.IntroTrombone) {
			CameraTromboneFx.Instance.ManualUpdate();
		}
		if (cameraState != CameraState.Idle) {
			FocusCameraOnChampions(false);
		}
	}

	/// <summary>
	/// Moves the pivot to frame both fighters; snap puts the camera there at once instead of letting
	/// SmoothFollow ease it over.
	/// </summary>
	public void FocusCameraOnChampions (bool snap) {
		if (!CanFrame()) {
			return;
		}

		Bounds bounds = _boundsDetector.GetBounds();
		pivot.rotation = _boundsDetector.framingTarget.transform.rotation;
		pivot.position = bounds.center - pivot.forward * (FittingDistance(bounds) * distFactor);

		if (snap) {
			Vector3 offset = _smoothFollow.overrideOffset ? _smoothFollow.offset : pivot.TransformDirection(_smoothFollow.offset);
			transform.position = pivot.position + offset;
			if (_smoothFollow.updateRot) {
				transform.rotation = pivot.rotation;
			}
		}
	}

	bool CanFrame () {
		return _boundsDetector.framingTarget != null && Game.Instance != null
			&& Game.Instance.Player != null && Game.Instance.Enemy != null;
	}

	/// <summary>
	/// Distance from the centre at which the bounds' width (across the pivot) and height fill the view.
	/// </summary>
	float FittingDistance (Bounds bounds) {
		Vector3 right = pivot.right;
		float halfWidth = Mathf.Abs(right.x) * bounds.extents.x + Mathf.Abs(right.y) * bounds.extents.y + Mathf.Abs(right.z) * bounds.extents.z;
		float tanHalfV = Mathf.Tan(_camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
		float tanHalfH = tanHalfV * _camera.aspect;
		return Mathf.Max(bounds.extents.y / tanHalfV, halfWidth / tanHalfH);
	}
}
