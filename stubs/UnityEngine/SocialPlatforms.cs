// Stand-in for Unity's UnityEngine.SocialPlatforms namespace: the game imports it but uses none of its members.
namespace UnityEngine.SocialPlatforms
{
	// a namespace exists in a referenced library only through a type
	class NamespaceMarker {}
}
