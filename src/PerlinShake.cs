using UnityEngine;

/// <summary>
/// Shakes the camera it sits on with Perlin noise for duration seconds, dying out over the last
/// quarter. The offset is laid on top of wherever the camera's follow script puts it, and taken off
/// again, so the follow is not thrown off. Holds while time is stopped.
/// </summary>
public class PerlinShake : MonoBehaviour
{
	public float duration = 0.5f;
	public float speed = 20f;
	public float magnitude = 0.2f;

	private float elapsed;
	private bool shaking;
	private float seed;
	private Vector3 appliedOffset;

	public void PlayShake()
	{
		elapsed = 0f;
		seed = Random.Range(0f, 1000f);
		shaking = true;
	}

	void LateUpdate()
	{
		if (!shaking || Time.timeScale <= float.Epsilon)
		{
			return;
		}

		elapsed += Time.unscaledDeltaTime;
		Vector3 offset = Vector3.zero;

		if (elapsed < duration)
		{
			float percent = elapsed / duration;
			float damper = 1f - Mathf.Clamp01(4f * percent - 3f);
			float x = Mathf.PerlinNoise(seed + elapsed * speed, 0f) * 2f - 1f;
			float y = Mathf.PerlinNoise(0f, seed + elapsed * speed) * 2f - 1f;
			offset = (transform.right * x + transform.up * y) * magnitude * damper;
		}
		else
		{
			shaking = false;
		}

		transform.position += offset - appliedOffset;
		appliedOffset = offset;
	}
}
