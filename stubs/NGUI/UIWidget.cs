// Stand-in for NGUI's UIWidget: a rectangle with color, size, depth and pivot, kept as state.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { Center, Left }

	public Color color { get; set; } = Color.white;
	public Pivot pivot { get; set; }
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;
	public int depth { get; set; }

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public Vector2 localSize { get { return new Vector2(width, height); } }

	// Bottom-left, top-left, top-right, bottom-right.
	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = GetLocalCorners();
			for (int i = 0; i < 4; i++) c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}

	// The pivot (the middle, or the middle of the left edge) sits at the transform.
	internal Vector3[] GetLocalCorners()
	{
		float x0 = (pivot == Pivot.Left) ? 0f : -0.5f * width, y0 = -0.5f * height;
		float x1 = x0 + width, y1 = y0 + height;
		return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	// Pixel snapping needs a renderer; a plain widget keeps its size.
	public virtual void MakePixelPerfect() { }
}
