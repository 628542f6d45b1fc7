/*
 * Each frame shows the game's countdown on this object's label as two digits.
 */
using UnityEngine;

public class CountdownTimer : MonoBehaviour
{
    private UILabel label;

	private void Awake()
	{
		label = GetComponent<UILabel>();
	}

	private void Update()
    {
		if (label)
			label.text = Game.Instance.countdownTimer.ToString("00");
    }
}
