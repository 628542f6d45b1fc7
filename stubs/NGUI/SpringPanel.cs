// Stand-in for NGUI's SpringPanel: springs a panel towards a target position over the frames, then reports.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		float delta = Mathf.Min(Time.unscaledDeltaTime, 1f);
		Vector3 before = transform.localPosition;
		// Per millisecond the spring closes strength/1000 of the remaining distance.
		float keep = (float)System.Math.Pow(1f - Mathf.Clamp01(0.001f * strength), Mathf.RoundToInt(delta * 1000f));
		Vector3 after = target + (before - target) * keep;
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		Vector3 moved = after - before;
		panel.clipOffset = new Vector2(panel.clipOffset.x - moved.x, panel.clipOffset.y - moved.y);
		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
