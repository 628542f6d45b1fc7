// Stand-in for Unity's Screen (UnityEngine): the device size that Engine sets.
namespace UnityEngine
{
	public static class Screen
	{
		internal static int w = 1280, h = 720;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
	}
}
