// Stand-in for Unity's AudioSource and AudioListener (UnityEngine): playback state without a sound device.
using System;

namespace UnityEngine
{
	// Playback runs on the real-time clock, scaled by pitch. A clip without samples (length 0)
	// plays until stopped.
	public class AudioSource : Behaviour
	{
		AudioClip clipF;
		float pitchF = 1f;
		float volumeF = 1f;
		bool playing;
		float position;
		float startedAt;

		public bool loop;
		public bool playOnAwake = true;
		public bool ignoreListenerVolume;

		static float Now() { return Time.realtimeSinceStartup; }

		/// <summary>
		/// Unity plays a negative pitch in reverse; here the position still moves forward, at the
		/// absolute rate.
		/// </summary>
		float Rate() { return Math.Abs(pitchF); }

		void Advance()
		{
			if (!playing) return;
			float len = clipF != null ? clipF.length : 0f;
			float pos = position + (Now() - startedAt) * Rate();
			if (len > 0f && pos >= len)
			{
				if (loop) pos %= len;
				else { playing = false; position = 0f; return; }
			}
			position = pos;
			startedAt = Now();
		}

		public AudioClip clip
		{
			get { return clipF; }
			set { clipF = value; playing = false; position = 0f; }
		}

		public float volume
		{
			get { return volumeF; }
			set { volumeF = Mathf.Clamp01(value); }
		}

		public float pitch
		{
			get { return pitchF; }
			set { Advance(); pitchF = value; }
		}

		public float time
		{
			get { Advance(); return position; }
			set { Advance(); position = Math.Max(0f, value); }
		}

		public bool isPlaying
		{
			get { Advance(); return playing; }
		}

		public void Play()
		{
			Advance();
			if (clipF == null) return;
			if (!playing && clipF.length > 0f && position >= clipF.length) position = 0f;
			playing = true;
			startedAt = Now();
		}

		public void Stop()
		{
			playing = false;
			position = 0f;
		}

		public void Pause()
		{
			Advance();
			playing = false;
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		/// <summary>
		/// Plays nothing here; Unity plays the clip alongside the current one, at the source volume
		/// times volumeScale.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource src = go.AddComponent<AudioSource>();
			src.clip = clip;
			src.volume = volume;
			src.Play();
			Destroy(go, clip.length * Mathf.Max(Time.timeScale, 0.01f));
		}
	}

	public class AudioListener : Behaviour
	{
		static float volumeF = 1f;

		public static float volume
		{
			get { return volumeF; }
			set { volumeF = Mathf.Clamp01(value); }
		}
	}
}
