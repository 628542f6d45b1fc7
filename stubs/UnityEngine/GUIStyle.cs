// Stand-in for Unity's GUIStyle (UnityEngine): the game only holds one in an inspector field.
namespace UnityEngine
{
	[System.Serializable]
	public class GUIStyle
	{
	}
}
