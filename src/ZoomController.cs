/*
 * Zooms the main camera in by narrowing its field of view and hiding a GUI object, and zooms back
 * out on a later tap. ZoomIn and ZoomOut notify DragMouseOrbit and log an analytics event with the
 * current and reached round. Awake records the starting field of view that ZoomOut restores.
 */
using UnityEngine;

public class ZoomController : MonoBehaviour {

	public float zoomInFov = 45;
	public GameObject guiGO;

	float originalFov;

	bool zoomedIn;
	float zoomedInTime;

	static ZoomController _instance;
	public static ZoomController Instance { get { return _instance; } }

	void OnEnable () {
		FingerGestures.OnTap += new FingerGestures.TapEventHandler( FingerGestures_OnTap );
	}

	void OnDisable () {
		// Removing a freshly created delegate works because delegates compare equal by target and
		// method.
		FingerGestures.OnTap -= new FingerGestures.TapEventHandler( FingerGestures_OnTap );
	}

	void FingerGestures_OnTap (Vector2 fingerPos, int tapCount) {
		// Taps are ignored while the special attack listener's object is active.
		if (SpecialAttackListener.Instance && SpecialAttackListener.Instance.gameObject.activeInHierarchy) return;

		if (zoomedIn) {
			// Time.time is fixed within a frame, so a tap in the same frame as ZoomIn does not
			// undo it at once.
			if (zoomedInTime < Time.time) {
				ZoomOut();
			}
		}
	}


	void Awake () {
		_instance = this;
		originalFov = Camera.main.fieldOfView;
	}


	public void ZoomIn () {
		zoomedIn = true;
		zoomedInTime = Time.time;

		guiGO.SetActive(false);
		Camera.main.fieldOfView = zoomInFov;

		DragMouseOrbit.Instance.OnZoomIn();

		string eventName = "CharacterSelect-OnZoomIn";
		var parameters = new System.Collections.Generic.Dictionary<string,string>();
		parameters.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
		parameters.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance().LogEvent(eventName, parameters, false);
	}

	public void ZoomOut () {
		zoomedIn = false;

		guiGO.SetActive(true);
		Camera.main.fieldOfView = originalFov;

		DragMouseOrbit.Instance.OnZoomOut();

		string eventName = "CharacterSelect-OnZoomOut";
		var parameters = new System.Collections.Generic.Dictionary<string,string>();
		parameters.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
		parameters.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
		FlurryAnalytics.Instance().LogEvent(eventName, parameters, false);
	}

	public bool IsZoomedIn () {
		return zoomedIn;
	}
}
