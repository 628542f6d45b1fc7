/*
 * Scales this object uniformly to a stored factor, and setting Scale applies it at once through
 * Refresh.
 */
using UnityEngine;


	public class PieCircleScaler : MonoBehaviour
	{
		private UIWidget widget;
		private float _scale;
		public float effectiveAreaFactor = 0.5f;

		public float Scale
		{
			get { return _scale; }
			set
			{
				_scale = value;
				Refresh();
			}
		}

		private void Awake()
		{
			RegisterWidget();
		}

		private void RegisterWidget()
		{
			widget = GetComponent<UIWidget>();

			if (!widget)
				Debug.LogError("could not find widget " + name);
		}

		public void Refresh()
		{
			// Multiplies Vector3.one, so x, y and z all get the same factor.
			transform.localScale = Vector3.one * _scale;
		}
	}
