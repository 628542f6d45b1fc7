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
		/// <summary>
		/// Unlike Unity, ignores rotation and center: the box spans the absolute scale.
		/// </summary>
		public override Bounds bounds
		{
			get { return new Bounds(transform.position, Abs(transform.lossyScale)); }
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = Abs(transform.lossyScale);
				float r = radius, half = Math.Max(height * 0.5f, radius);
				return new Bounds(transform.position, Vector3.Scale(new Vector3(r, half, r) * 2f, s));
			}
		}
	}
}
