// Stand-in for Unity Cloud Analytics (UnityEngine.Cloud.Analytics): logs the start.
namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static void StartSDK(string appId)
		{
			Debug.Log("UnityAnalytics started: " + appId);
		}
	}
}
