using UnityEngine;

/// <summary>
/// Sits on the reskin carousel's scroll view and keeps the panel's x between minX and maxX
/// (ReskinIcons sets them per fighter: 0 centres the first skin, minX the last). A spring is never
/// let past them, and a panel dragged past them springs back.
/// </summary>
public class NGUISpringPanelLimits : MonoBehaviour
{
	public float minX;
	public float maxX;

	[SerializeField]
	float springStrength = 8f;

	void LateUpdate()
	{
		SpringPanel spring = GetComponent<SpringPanel>();
		if (spring != null && spring.enabled)
		{
			spring.target.x = Mathf.Clamp(spring.target.x, minX, maxX);
			return;
		}

		Vector3 pos = transform.localPosition;
		float x = Mathf.Clamp(pos.x, minX, maxX);
		if (x != pos.x)
		{
			SpringPanel.Begin(gameObject, new Vector3(x, pos.y, pos.z), springStrength);
		}
	}
}
