using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	public Transform followTransform;
	public Vector3 offset = new Vector3(0, 2.5f, -5.0f);
	public float moveSpeed = 1.0f;

	public bool overrideOffset = false;
	
	public bool updateRot = true;
	public float rotSpeed = 1.0f;

	Vector3 goalPos;

	
	// Use this for initialization
	void Start () {
		if(!followTransform){
			// Disabling stops Update; with nothing to follow there is no offset to keep.
			enabled = false;
			return;
		}

		// Keeps the scene-placed world offset rather than the serialized one.
		if(overrideOffset)
			offset = transform.position - followTransform.position;
	}
	
	// Update is called once per frame
	void Update () {

		if(overrideOffset){
			
			goalPos = followTransform.position + offset;

		}else{

			// The offset rotates with the followed object, so the follower stays behind it as it
			// turns.
			goalPos = followTransform.position + followTransform.TransformDirection(offset);

		}

		transform.position = Vector3.Lerp(transform.position, goalPos, Time.deltaTime * moveSpeed);

		if(updateRot == true){
			transform.rotation = Quaternion.Lerp(transform.rotation, followTransform.rotation, Time.deltaTime * rotSpeed);
		}
	}

}
