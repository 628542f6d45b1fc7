// Stand-in for Unity's UnityEngine.SocialPlatforms namespace: the game imports it but uses none of its members.
namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { Today = 0, Week = 1, AllTime = 2 }
}
