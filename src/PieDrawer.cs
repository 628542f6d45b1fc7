/*
 * Splits a round pie into three slices, miss then perfect then good, going round from a random
 * offset. Each slice's size comes from the pieAreas entry picked by CurrentId, shrunk by the
 * difficulty factor. GetPieTimingState maps a marker's z rotation back onto those slices. Example:
 * good 0.3 and perfect 0.1 at factor 0.9 give good 0.27, perfect 0.09 and miss 0.64.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

	public class PieDrawer : PieDrawerBase
	{
		public PieArea[] pieAreas;
		public UITexture pieTextureMiss;
		public UITexture pieTexturePerfect;
		public UITexture pieTextureGood;
		public bool useRandomRot;
		public float randomRotZ;

		private float Good
		{
			get
			{
				float good = pieAreas[CurrentId].good * GetDifficultyShrinkFactor();
				// Keeps the good slice between 2% and 95% of the pie, however large the factor or
				// entry is.
				good = Mathf.Clamp(good, 0.02f, 0.95f);
				return good;
			}
		}

		private float Perfect
		{
			get
			{
				float perfect = pieAreas[CurrentId].perfect * GetDifficultyShrinkFactor();
				// The upper bound 1 - Good stops Perfect and Good together from passing a full
				// pie, so Miss never goes below zero.
				perfect = Mathf.Clamp(perfect, 0.02f, 1 - Good);
				return perfect;
			}
		}

		private float Miss
		{
			get { return 1f - Good - Perfect; }
		}

		private void OnEnable()
		{
			SetRandomRotation();
		}

		private void SetRandomRotation()
		{
			if (useRandomRot)
			{
				var myEuler = Vector3.zero;
				randomRotZ = Random.Range(0f, 360f);
				myEuler.z = randomRotZ;
				pieTextureMiss.transform.rotation = Quaternion.Euler(myEuler);
			}
		}

		// angleFactor: example, in 'green' field, miss = 70%, so angleFactor is 0.7f
		private void ApplyRotation(Transform t, float angleFactor)
		{
			var rot = t.rotation;
			var euler = rot.eulerAngles;
			// A factor of 0.64 puts the slice's start at 230.4 degrees past the random offset,
			// where the miss slice ends.
			euler.z = 360 * angleFactor + randomRotZ;
			rot.eulerAngles = euler;
			t.rotation = rot;
		}

		public override ObscuredInt GetNumVariations()
		{
			return CapNumVariations(pieAreas.Length);
		}

		public override void UpdatePieTextures()
		{
			pieTextureMiss.fillAmount = Miss;

			ApplyRotation(pieTexturePerfect.transform, Miss);
			pieTexturePerfect.fillAmount = Perfect;

			ApplyRotation(pieTextureGood.transform, Perfect + Miss);
			pieTextureGood.fillAmount = Good;
		}

		public override Const.PieTimingState GetPieTimingState(Transform t)
		{
			// Removes the random offset so the angle is measured from where the miss slice starts.
			float angleTappedZ = t.rotation.eulerAngles.z - randomRotZ;
			angleTappedZ = ClampAngle(angleTappedZ);
			TappedValue = angleTappedZ;

			float missAngle = Miss * 360f;
			float perfectAngle = (Perfect + Miss) * 360f;

			// Angles exactly on a boundary fall to the earlier slice, because Miss is tested
			// first. With the example sizes, 230.4 is Miss and 262.8 is Perfect.
			if (angleTappedZ >= 0 && angleTappedZ <= missAngle)
				return Const.PieTimingState.Miss;
			else if (angleTappedZ >= missAngle && angleTappedZ <= perfectAngle)
				return Const.PieTimingState.Perfect;
			else
				return Const.PieTimingState.Good;
		}

		private float ClampAngle(float ang)
		{
			float angle = ang;

			// Only one turn is added, so this covers angles from -360 up to 0.
			if (angle < 0)
				angle += 360;

			return angle;
		}
	}
