/*
 * Draws good and perfect zones on a horizontal bar from the barScales entry chosen by CurrentId.
 * Their widths and offsets are shrunk by the difficulty factor. The hit test compares the marker's
 * x with each zone's span.
 */
using UnityEngine;


	public class TimingBarDrawer : PieDrawerBase
	{
		public TimingBars[] barScales;
		public TimingBarScaler goodScaler;
		public TimingBarScaler perfectScaler;
		public TimingBarMarkerTranslator marker;

		private float GoodScale
		{
			// Every size and offset here gets the same shrink factor. A smaller factor both
			// narrows the zones and pulls them toward the bar's centre.
			get { return barScales[CurrentId].goodScale * GetDifficultyShrinkFactor(); }
		}

		private float PerfectScale
		{
			get { return barScales[CurrentId].perfectScale * GetDifficultyShrinkFactor(); }
		}

		private float GoodPosition
		{
			get { return barScales[CurrentId].goodOffset * GetDifficultyShrinkFactor(); }
		}

		private float PerfectPosition
		{
			get { return barScales[CurrentId].perfectOffset * GetDifficultyShrinkFactor(); }
		}

		public override CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetNumVariations()
		{
			return CapNumVariations(barScales.Length);
		}

		public override void UpdatePieTextures()
		{
			// Each setter refreshes the scaler's transform, so the zones move as soon as these
			// run.
			goodScaler.Scale = GoodScale;
			perfectScaler.Scale = PerfectScale;

			goodScaler.Position = GoodPosition;
			perfectScaler.Position = PerfectPosition;
		}

		public override Const.PieTimingState GetPieTimingState(Transform t)
		{
			var localPos = t.localPosition;
			// The tapped object's x is stored as TappedValue, which the marker uses to snap back
			// once stopped.
			var scale = localPos.x;
			TappedValue = scale;

			var goodTexture = goodScaler.GetComponent<UITexture>();
			var perfectTexture = perfectScaler.GetComponent<UITexture>();

			// Each zone spans its centre plus or minus half its scaled texture width. For example,
			// centre 20, scale 0.5 and width 200 give -30 to 70.
			Vector2 goodWidth = new Vector2(goodScaler.transform.localPosition.x - GoodScale * goodTexture.width / 2, goodScaler.transform.localPosition.x + GoodScale * goodTexture.width / 2);
			Vector2 perfectWidth = new Vector2(perfectScaler.transform.localPosition.x - PerfectScale * perfectTexture.width / 2, perfectScaler.transform.localPosition.x + PerfectScale * perfectTexture.width / 2);

			// Only the marker field's x decides the result here; t only supplies TappedValue.
			// Perfect is tested first, so where the zones overlap the result is Perfect. Both
			// bounds are inclusive.
			if (marker.transform.localPosition.x >= perfectWidth.x &&
			    marker.transform.localPosition.x <= perfectWidth.y)
				return Const.PieTimingState.Perfect;
			else if (marker.transform.localPosition.x >= goodWidth.x &&
			         marker.transform.localPosition.x <= goodWidth.y)
				return Const.PieTimingState.Good;
			else
				return Const.PieTimingState.Miss;
		}
	}
