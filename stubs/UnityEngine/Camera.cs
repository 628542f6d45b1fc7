// Stand-in for Unity's Camera (UnityEngine): projection math from the transform, field of view and screen size.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		// first enabled camera tagged "MainCamera" on an active object
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		// half width and half height of the view at the given depth
		Vector2 HalfSize(float depth)
		{
			float h = depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 h = HalfSize(l.z);
			return new Vector3(0.5f + l.x / (2f * h.x), 0.5f + l.y / (2f * h.y), l.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 h = HalfSize(position.z);
			Vector3 l = new Vector3((position.x - 0.5f) * 2f * h.x, (position.y - 0.5f) * 2f * h.y, position.z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			// from the near plane, 0.3 in front of the camera
			Vector3 v = new Vector3(Screen.width > 0 ? position.x / Screen.width : 0.5f, Screen.height > 0 ? position.y / Screen.height : 0.5f, 0.3f);
			Vector3 origin = ViewportToWorldPoint(v);
			return new Ray(origin, origin - transform.position);
		}
	}
}
