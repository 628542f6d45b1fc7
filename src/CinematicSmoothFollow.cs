/*
 * Each frame, eases this object toward followTransform's position plus an offset turned by the
 * parent Fighter's facing, and optionally eases its rotation toward the target's; it also runs in
 * the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CinematicSmoothFollow : MonoBehaviour {	
	public Transform followTransform;
	public Vector3 offset = new Vector3 (0, 2.5f, -5.0f);
	public float moveSpeed = 1.0f;
	public float rotSpeed = 1.0f;
	public bool updateRot = false;

	Vector3 goalPos;
	Fighter _fighter;

	void Awake(){
		_fighter = GetComponentInParent<Fighter>();
	}

	void Update () {
		if (followTransform) {
			goalPos = followTransform.position + (_fighter.transform.TransformDirection (offset));
			// Lerp by deltaTime times moveSpeed closes a fixed share of the gap: at 60 fps with
			// moveSpeed 1, about 1/60 per frame.
			transform.position = Vector3.Lerp (transform.position, goalPos, Time.deltaTime * moveSpeed);
		}
		
		if (updateRot && followTransform) {
			transform.rotation = Quaternion.Lerp (transform.rotation, followTransform.rotation, Time.deltaTime * rotSpeed);
		}
	}
}
