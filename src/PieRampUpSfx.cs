/*
 * Loops a clip while its pitch rises in a straight line from pitchRange.x to pitchRange.y over
 * duration seconds, then stops. The most recently woken instance is exposed through Instance.
 */
using UnityEngine;


	[RequireComponent(typeof(AudioSource))]
	public class PieRampUpSfx : MonoBehaviour
	{
		public AudioClip sfx;
		public Vector2 pitchRange = new Vector2(1, 5);
		public float duration = 5;
		private float t;
		private bool bPlaying;
		private static PieRampUpSfx _instance;

		public static PieRampUpSfx Instance { get { return _instance; } }

		private void Awake()
		{
			_instance = this;
		}

		public void ResetVars()
		{
			t = 0;
			bPlaying = false;
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().pitch = 1;
		}

		public void PlaySfx()
		{
			StopSfx();
			GetComponent<AudioSource>().loop = true;
			bPlaying = true;
			GetComponent<AudioSource>().clip = sfx;
			GetComponent<AudioSource>().Play();
		}

		public void StopSfx()
		{
			ResetVars();
			GetComponent<AudioSource>().Stop();
		}

		private void UpdatePitch()
		{
			// At time scale zero the ramp is frozen, which also avoids dividing by zero below.
			if (bPlaying && Time.timeScale > float.Epsilon)
			{
				float rampRate = 1f / duration;
				// Dividing by timeScale turns scaled frame time back into real time, so slow
				// motion does not slow the ramp. For example, with duration 5, half a second adds
				// 0.1 to t, giving pitch 1.4 for range 1 to 5.
				t += (Time.deltaTime / Time.timeScale) * rampRate;

				float pitch = Mathf.Lerp(pitchRange.x, pitchRange.y, t);

				GetComponent<AudioSource>().pitch = pitch;

				// Once t passes 1 the ramp is over, and StopSfx resets pitch and looping.
				if (t > 1)
					StopSfx();
			}
		}

		private void Update()
		{
			UpdatePitch();
		}
	}
