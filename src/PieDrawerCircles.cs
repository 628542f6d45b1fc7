using UnityEngine;


	public class PieDrawerCircles : PieDrawerBase
	{
		public PieCircles[] pieCircles;
		public float markerScale;
		public PieCircleScaler goodScaler;
		public PieCircleScaler perfectScaler;
		public PieCircleScaler markerScaler;

		private float Good
		{
			// Circle scales are used as set, without the difficulty shrink.
			get { return pieCircles[CurrentId].goodScale; }
		}

		private float Perfect
		{
			get { return pieCircles[CurrentId].perfectScale; }
		}

		public override CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetNumVariations()
		{
			return CapNumVariations(pieCircles.Length);
		}

		public override void UpdatePieTextures()
		{
			goodScaler.Scale = Good;
			perfectScaler.Scale = Perfect;
		}

		public override Const.PieTimingState GetPieTimingState(Transform t)
		{
			// The tapped value is the marker's x scale; the result uses markerScaler.Scale.
			float markerScale = t.localScale.x;
			TappedValue = markerScale;

			// NOTE: the effect area is a little smaller than the circle's size suggests
			// e.g. the colored in circle is not a true circle as it does not scale the same way
			Vector2 goodScale = new Vector2(Good * goodScaler.effectiveAreaFactor, Good);
			// A zone is hit when the marker scale lies between factor*size and size, e.g. Perfect
			// 0.4 with factor 0.5 means 0.2..0.4.
			Vector2 perfectScale = new Vector2(Perfect * perfectScaler.effectiveAreaFactor, Perfect);

			// Perfect is checked first so the overlapping good range does not take precedence.
			if (this.markerScaler.Scale >= perfectScale.x && this.markerScaler.Scale <= perfectScale.y)
				return Const.PieTimingState.Perfect;
			else if (this.markerScaler.Scale >= goodScale.x && this.markerScaler.Scale <= goodScale.y)
				return Const.PieTimingState.Good;
			else
				return Const.PieTimingState.Miss;
		}
	}
