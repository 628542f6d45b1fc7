using UnityEngine;

/// <summary>
/// Fades the widgets of its object in (Show) and out (Hide), in real time. It starts hidden. With a
/// showTime above zero a Show fades back out by itself after that long, as ComicFx's flash needs.
/// </summary>
public class UIWidgetFader : MonoBehaviour
{
	public float fadeInTime = 0.1f;
	public float fadeOutTime = 0.3f;
	public float showTime = 0.5f;

	private UIWidget[] widgets;
	private float[] fullAlphas;
	private float alpha;
	private float targetAlpha;
	private float showTimer;

	void Awake()
	{
		widgets = GetComponentsInChildren<UIWidget>(true);
		fullAlphas = new float[widgets.Length];
		for (int i = 0; i < widgets.Length; i++)
		{
			fullAlphas[i] = widgets[i].alpha;
		}
		SetAlpha(0f);
	}

	public void Show()
	{
		targetAlpha = 1f;
		showTimer = showTime;
	}

	public void Hide()
	{
		targetAlpha = 0f;
	}

	void Update()
	{
		float dt = Time.unscaledDeltaTime;

		// Fully shown: count down the hold, then fade out.
		if (targetAlpha == 1f && alpha == 1f && showTime > 0f)
		{
			showTimer -= dt;
			if (showTimer <= 0f)
			{
				targetAlpha = 0f;
			}
		}

		if (alpha != targetAlpha)
		{
			float time = (targetAlpha > alpha) ? fadeInTime : fadeOutTime;
			SetAlpha((time > 0f) ? Mathf.MoveTowards(alpha, targetAlpha, dt / time) : targetAlpha);
		}
	}

	private void SetAlpha(float a)
	{
		alpha = a;
		for (int i = 0; i < widgets.Length; i++)
		{
			widgets[i].alpha = fullAlphas[i] * a;
		}
	}
}
