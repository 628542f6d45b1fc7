// Stand-in for Unity's LayerMask (UnityEngine): the project's layer names.
namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers, then the user layers of the game's project settings that its code names
		static readonly string[] names = {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Gui", "FloorCollider", "Enemy"
		};

		public static implicit operator LayerMask(int intVal) { return new LayerMask(); }

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			return System.Array.IndexOf(names, layerName);
		}
	}
}
