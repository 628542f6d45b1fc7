// Stand-in for Unity's AudioClip (UnityEngine): a named sound asset with a length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		int samples;
		int frequency;

		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.samples = lengthSamples;
			c.frequency = frequency;
			return c;
		}
	}
}
