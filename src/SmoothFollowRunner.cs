using UnityEngine;

/// <summary>
/// Camera that eases toward the player each frame.
/// </summary>
public class SmoothFollowRunner : MonoBehaviour {

	//  The transform we want to follow
	public Transform followTransform;
	//  Distance away from target
	public Vector3 offset = new Vector3 (0.0f, 2.5f, -5.0f);
	//  Check if we should update the rotation, or just have the camera remain static
	public bool updateRot;
    //  How fast the camera moves
    public float moveSpeed = 1.0f;
	//	How fast the camera rotates
	public float rotSpeed = 1.0f;

	//	initialize private var
	private Vector3 goalPos;


	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
        // Looked up again every frame, so it follows whichever avatar is current.
        followTransform = AvatarSwitcherRunner.Instance.Player.transform;

		// The offset is in the target's local space, so it turns with the target.
		goalPos = followTransform.position + followTransform.TransformDirection (offset);

		//  lerp our camera position
		transform.position = Vector3.Lerp (transform.position, goalPos, Time.deltaTime * moveSpeed);
		//  if updating camera rotation, lerp that too
		if (updateRot)
		{
			transform.rotation = Quaternion.Lerp (transform.rotation, followTransform.rotation, Time.deltaTime * rotSpeed);
		}
	}
}
