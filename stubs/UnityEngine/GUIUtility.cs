// Stand-in for Unity's GUIUtility (UnityEngine): there is no immediate-mode GUI, so no control holds the mouse.
namespace UnityEngine
{
	public static class GUIUtility
	{
		public static int hotControl { get; set; }
	}
}
