using UnityEngine;

public class BoundsDetector : MonoBehaviour {
  /* store camera target here */
	public GameObject framingTarget;
	GameObject originalFramingTarget;
	Vector3 center;

	void Awake() {
		originalFramingTarget = framingTarget;
	}

	public void ResetVars() {
		framingTarget = originalFramingTarget;
	}

	public Bounds GetBounds() {
		/* grab content */
		AvatarBounds[] avatarBounds = framingTarget.GetComponentsInChildren<AvatarBounds>();

		// Seeding at the center of interest with unit size keeps that point inside the box even
		// when no avatar is counted, so an empty set returns a 1x1x1 box there.
		Bounds bounds = new Bounds(Game.Instance.CenterOfInterest, Vector3.one);
		for (int i = 0; i < avatarBounds.Length; i++) {
			//if we don't have a center/bounds, skip
			if (avatarBounds[i].Center == Vector3.zero) {
				continue;
			}
			//otherwise, encapsulate its bounds
			bounds.Encapsulate(avatarBounds[i].GOBounds);
		}

		//store center globally
		center = bounds.center;

		return bounds;
	}
}
