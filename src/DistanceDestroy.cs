using UnityEngine;

public class DistanceDestroy : MonoBehaviour
{

	private float dist = 16f;

	// Update is called once per frame
	void LateUpdate()
	{
		// The object is removed once the player is more than 16 units past it on x.
		if (MGRunner.Instance.Player.transform.position.x > transform.position.x + dist)
		{
			Destroy(this.gameObject);
		}
	}
}
