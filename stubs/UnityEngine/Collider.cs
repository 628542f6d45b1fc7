// Stand-in for Unity's Collider, BoxCollider and CapsuleCollider (UnityEngine): world boxes for raycasts.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); }
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = Abs(transform.lossyScale);
				float r = radius, half = Math.Max(height * 0.5f, radius);
				Vector3 ext = new Vector3(r, r, r);
				ext[direction] = half;
				return new Bounds(transform.TransformPoint(center), Vector3.Scale(ext * 2f, s));
			}
		}
	}
}
