// Stand-in for Unity's Time (UnityEngine): advanced by Engine.Step.
namespace UnityEngine
{
	public static class Time
	{
		internal static float t, unscaledT, dt, unscaledDt, smoothDt, realtime;
		internal static int frames;
		static float scale = 1f;

		public static float time { get { return t; } }
		public static float deltaTime { get { return dt; } }
		public static float unscaledDeltaTime { get { return unscaledDt; } }
		public static float smoothDeltaTime { get { return smoothDt; } }
		public static float realtimeSinceStartup { get { return realtime; } }
		public static int frameCount { get { return frames; } }

		public static float timeScale
		{
			get { return scale; }
			set { if (value < 0f || value > 100f) Debug.LogError("Time.timeScale is out of range (0..100)."); else scale = value; }
		}

		internal static void Advance(float delta)
		{
			frames++;
			unscaledDt = delta;
			dt = delta * scale;
			smoothDt = frames == 1 ? dt : smoothDt + (dt - smoothDt) * 0.2f;
			t += dt;
			unscaledT += delta;
			// Realtime here grows only by each step's delta, not by wall-clock time as Unity's
			// does.
			realtime += delta;
		}

		internal static void Clear()
		{
			t = unscaledT = dt = unscaledDt = smoothDt = realtime = 0f;
			frames = 0;
			scale = 1f;
		}
	}
}
