// Stand-in for the TwitterSNS native plug-in: a local account whose posts are kept in memory; the result goes to OnTwitterPostCallback(bool bSuccess, string error) on the next frame.
using System.Collections.Generic;

public class TwitterSNS
{
	static TwitterSNS instance;
	public static TwitterSNS Instance()
	{
		if (instance == null)
			instance = new TwitterSNS();
		return instance;
	}

	public static void Reset()
	{
		instance = null;
	}

	public List<string> posts = new List<string>();

	public void PostImage(byte[] imageData, string message)
	{
		posts.Add(message);
		NativePluginAgent.Send("OnTwitterPostCallback", true, "");
	}
}
