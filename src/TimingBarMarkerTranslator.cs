/*
 * Slides the marker back and forth along x between -radius and +radius. It moves faster as round
 * progress rises, and once stopped it snaps to the drawer's TappedValue.
 */
using UnityEngine;


	public class TimingBarMarkerTranslator : UIPieMarkerBase
	{
		public float radius = 235f; // relative to the pie
		public Vector2 speedRange = new Vector2(500, 700);


		private void Awake()
		{
			pieDrawer = GetComponentInParent<PieDrawerBase>();
		}

		public override void SetAtRandom()
		{
			_timer = Time.time;
			UpdateMarker();
			base.SetAtRandom();
		}

		private void Update()
		{
			if (Game.Instance.paused)
				return;
			
			if (bActive && Time.timeScale > float.Epsilon)
			{
				// Unscaled-equivalent time keeps the sweep speed steady under slow motion.
				_timer += Time.smoothDeltaTime / Time.timeScale;
				bOverrideMarker = true;
				UpdateMarker();
			}

			// Runs once after the marker stops, because it clears bOverrideMarker.
			if (!bActive && bOverrideMarker)
			{
				bOverrideMarker = false;
				var localPos = transform.localPosition;
				localPos.x = pieDrawer.TappedValue;
				transform.localPosition = localPos;
			}
		}

		private void UpdateMarker()
		{
			var speed = Mathf.Lerp(speedRange.x, speedRange.y, (float)GlobalVars.Instance.GetRoundsProgress());
			// PingPong runs over 0 to 2 × radius, then the range is shifted to centre on zero.
			// With radius 235 and a travel of 600, PingPong gives 340 and x becomes 105.
			float t = Mathf.PingPong(_timer * speed, radius * 2f);
			t -= radius;
			var localPos = transform.localPosition;
			localPos.x = t;
			transform.localPosition = localPos;
		}
	}
