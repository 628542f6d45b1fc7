using UnityEngine;

/// <summary>
/// Destroys its object Timer seconds (game time) after it starts. With pauseOnPopups the count
/// holds while one of the energy banner's popup screens is up, so a hint outlasts the popup over it.
/// With fadeOut its widgets fade to clear over the same time.
/// </summary>
public class TimedDestroy : MonoBehaviour
{
	public float Timer = 1f;
	public bool pauseOnPopups;
	public bool fadeOut;

	private float elapsed;
	private UIWidget[] widgets;
	private float[] startAlphas;

	void Start()
	{
		if (fadeOut)
		{
			widgets = GetComponentsInChildren<UIWidget>(true);
			startAlphas = new float[widgets.Length];
			for (int i = 0; i < widgets.Length; i++)
			{
				startAlphas[i] = widgets[i].alpha;
			}
		}
	}

	void Update()
	{
		if (pauseOnPopups && EnergyBannerListener.Instance && EnergyBannerListener.Instance.ShowingPopupScreen())
		{
			return;
		}

		elapsed += Time.deltaTime;

		if (widgets != null)
		{
			float t = (Timer > 0f) ? Mathf.Clamp01(elapsed / Timer) : 1f;
			for (int i = 0; i < widgets.Length; i++)
			{
				if (widgets[i])
				{
					widgets[i].alpha = startAlphas[i] * (1f - t);
				}
			}
		}

		if (elapsed >= Timer)
		{
			Destroy(gameObject);
		}
	}
}
