/*
 * Holds an x scale and x position and writes both into the transform whenever either is set. The y
 * and z parts are left as they were.
 */
using UnityEngine;


	public class TimingBarScaler : MonoBehaviour
	{
		private float _scale;
		private float _position;

		public float Scale
		{
			get { return _scale; }
			set
			{
				_scale = value;
				Refresh();
			}
		}

		public float Position
		{
			get { return _position; }
			set
			{
				_position = value;
				Refresh();
			}
		}

		public void Refresh()
		{
			var localScale = transform.localScale;
			localScale.x = _scale;
			transform.localScale = localScale;

			var localPos = transform.localPosition;
			localPos.x = _position;
			transform.localPosition = localPos;
		}
	}
