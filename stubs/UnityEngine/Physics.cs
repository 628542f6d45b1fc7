// Stand-in for Unity's Physics, Ray and RaycastHit (UnityEngine): rays tested against the enabled colliders' boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 o, d;

		public Ray(Vector3 origin, Vector3 direction)
		{
			o = origin;
			d = direction.normalized;
		}

		public Vector3 origin { get { return o; } }
		public Vector3 direction { get { return d; } }

		public override string ToString() { return "Origin: " + o + ", Dir: " + d; }
	}

	public struct RaycastHit
	{
		internal Collider col;
		internal float dist;

		public Collider collider { get { return col; } }
		public Transform transform { get { return col != null ? col.transform : null; } }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers); }

		// nearest first; a ray that starts inside a collider does not hit it
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t;
				// Each collider is tested as its axis-aligned bounds box; Unity tests the
				// collider's real shape.
				if (!Enter(c.bounds, ray, out t) || t > maxDistance) continue;
				RaycastHit h = new RaycastHit();
				h.col = c;
				h.dist = t;
				hits.Add(h);
			}
			// Unity's RaycastAll makes no promise about order.
			hits.Sort((a, b) => a.dist.CompareTo(b.dist));
			return hits.ToArray();
		}

		// distance at which the ray enters the box (slab test)
		static bool Enter(Bounds b, Ray ray, out float t)
		{
			Vector3 lo = b.min, hi = b.max, o = ray.origin, d = ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { t = 0f; return false; }
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			t = near;
			return near <= far && near >= 0f;
		}
	}
}
