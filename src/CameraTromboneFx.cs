using UnityEngine;

[RequireComponent (typeof(SmoothFollow))]
[RequireComponent (typeof(AutoFrameCamera))]
[RequireComponent (typeof(Camera))]
public class CameraTromboneFx : MonoBehaviour {
	public float startFov = 69.0f;
	public float startDistFactor = 0.15f;
	public Vector3 startOffset = new Vector3(-0.6f, 1.0f, 0);
	public float cameraIntroDuration = 1.5f;

	private float introTimer = 0.0f;
	private Vector3 origRotEuler;
	private float origFov;
	private Vector3 origOffset;
	private Vector3 startRotEuler {
		get { return origRotEuler; }
	}
	private SmoothFollow _smoothFollow;
	private AutoFrameCamera _autoFrameCamera;
	private Camera _camera;
	private static CameraTromboneFx _instance;
	public static CameraTromboneFx Instance { get { return _instance; } }

	void Awake () {
		_instance = this;
		/* auto assign some */
		_smoothFollow = GetComponent<SmoothFollow>();
		_autoFrameCamera = GetComponent<AutoFrameCamera>();
		_camera = GetComponent<Camera>();
	}

	/// <summary>
	/// Call once before the first ManualUpdate; it captures the values the intro eases back to, so
	/// calling it mid-intro would store the zoomed values as the originals.
	/// </summary>
	public void FixCameraAtIntroFirstFrame(){
		//reset intro timer so we slide back in
		introTimer = 0.0f;

		//store normal, original camera orientation vars
		origRotEuler = transform.rotation.eulerAngles;
		origFov = _camera.fieldOfView;
		origOffset = _smoothFollow.offset;

		//start all camera effects from this point
		_camera.fieldOfView = startFov;
		_autoFrameCamera.distFactor = startDistFactor;
		_smoothFollow.offset = startOffset;
	}

	public void ManualUpdate(){
		introTimer += Time.deltaTime;
		// do camera swoop in on intro!
		float percent = introTimer / cameraIntroDuration;
		// Clamping keeps the lerps at the original values once the timer passes the duration, e.g.
		// 1.8s over 1.5s gives 1.2, clamped to 1.
		percent = Mathf.Clamp01 (percent);

		//lerp for transition between tromboned angle to our normal,original camera angle
		_camera.fieldOfView = Mathf.Lerp (startFov, origFov, percent);
		// Eases toward AutoFrameCamera's own original factor rather than a value captured here.
		_autoFrameCamera.distFactor = Mathf.Lerp (startDistFactor, _autoFrameCamera.OriginalFactor, percent);
		_smoothFollow.offset = Vector3.Lerp (startOffset, origOffset, percent);

		//if our percent is 1 or more...(100%)
		if (introTimer >= cameraIntroDuration) {
			//go back to framing the group of players
			_autoFrameCamera.cameraState = CameraState.FollowPlayers;
		}
	}
}
