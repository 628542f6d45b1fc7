// Stand-in for Unity's Renderer, MeshRenderer and SkinnedMeshRenderer (UnityEngine): materials and bounds, nothing drawn.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material[] mats = new Material[0];

		// Reading material(s) gives this renderer its own copies of the shared materials, as Unity does.
		Material Own(int i)
		{
			Material m = mats[i];
			if (m == null || m.owner == this) return m;
			Material copy = new Material(m);
			copy.name = m.name + " (Instance)";
			copy.owner = this;
			Material[] a = (Material[])mats.Clone();
			a[i] = copy;
			mats = a;
			return copy;
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])mats.Clone(); }
			set { mats = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		public Material material
		{
			get { return mats.Length > 0 ? Own(0) : null; }
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < mats.Length; i++) Own(i);
				return (Material[])mats.Clone();
			}
			set { sharedMaterials = value; }
		}

		// world box of a unit mesh at the transform
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform rootBone;
	}
}
