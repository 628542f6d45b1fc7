using UnityEngine;

/// <summary>
/// Tells whether its widget lies, on screen, over a collider with targetTag in the main camera's
/// world: the radar crosshair over a fighter's hip collider. Hit is worked out when read, by rays
/// from the main camera through the widget's centre and corners.
/// </summary>
public class UIWidgetDetectCollisionAgainstTag : MonoBehaviour
{
	public string targetTag = "RadarCollider";
	/// <summary>
	/// The camera that draws the widget; found above the widget, or under its UI root, when unset.
	/// </summary>
	public Camera uiCamera;

	private UIWidget _widget;

	void Awake()
	{
		_widget = GetComponent<UIWidget>();
	}

	public bool Hit
	{
		get
		{
			if (uiCamera == null)
			{
				uiCamera = GetComponentInParent<Camera>();
				if (uiCamera == null)
				{
					uiCamera = transform.root.GetComponentInChildren<Camera>();
				}
			}
			if (uiCamera == null || Camera.main == null)
			{
				return false;
			}

			if (HitsTarget(transform.position))
			{
				return true;
			}
			if (_widget)
			{
				Vector3[] corners = _widget.worldCorners;
				for (int i = 0; i < corners.Length; i++)
				{
					if (HitsTarget(corners[i]))
					{
						return true;
					}
				}
			}
			return false;
		}
	}

	private bool HitsTarget(Vector3 uiWorldPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(uiCamera.WorldToScreenPoint(uiWorldPos));
		RaycastHit[] hits = Physics.RaycastAll(ray);
		for (int i = 0; i < hits.Length; i++)
		{
			if (hits[i].collider.tag == targetTag)
			{
				return true;
			}
		}
		return false;
	}
}
