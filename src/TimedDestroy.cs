using UnityEngine;

/// <summary>
/// Destroys its object Timer seconds (game time) after it starts. With pauseOnPopups the count
/// holds while one of the energy banner's popup screens is up, so a hint outlasts the popup over it.
/// </summary>
public class TimedDestroy : MonoBehaviour
{
	public float Timer = 1f;
	public bool pauseOnPopups;

	private float elapsed;

	void Update()
	{
		if (pauseOnPopups && EnergyBannerListener.Instance && EnergyBannerListener.Instance.ShowingPopupScreen())
		{
			return;
		}

		elapsed += Time.deltaTime;

		if (elapsed >= Timer)
		{
			Destroy(gameObject);
		}
	}
}
