/*
 * Greys out the spin button and disables its collider while the capsule machine is spinning.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIButtonSpin : MonoBehaviour
{
	private UIWidget _widget;
	private BoxCollider _collider;
	private float updateTimer = 0f;

	public Color enabledColor = Color.white;
	public Color disabledColor = Color.grey;

	void Awake()
	{
		
		_widget = GetComponent<UIWidget>();
		_collider = GetComponent<BoxCollider>();
	}
	void Update()
	{
		updateTimer -= Time.deltaTime;
		// Checks about every 16 ms, roughly once per frame at 60 fps.
		if (updateTimer <= 0) {
			updateTimer = 0.016f;
			bool newEnabled = !(CapsuleMachine.Instance.IsSpinning);
			_widget.color = (newEnabled)? enabledColor : disabledColor;
			_collider.enabled = newEnabled;
		}
		
	}
}
