// Stand-in for Unity's HideFlags (UnityEngine).
namespace UnityEngine
{
	public enum HideFlags { None, HideAndDontSave }
}
