// Stand-in for the FacebookSNS native plug-in: a local, single-player Facebook (logged out until Login, no friends, scores in memory); results go to the receiver's CallBack*/On*Callback methods on the next frame.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class FacebookUserInfo
{
	public string id;
	public string firstName;
	public string lastName;
	public string userName;
}

public class FacebookAppRequest
{
	public string id;
	public string userId;
}

public class FacebookScoreInfo
{
	public string userId;
	public string userName;
	public int score;
}

public class FacebookSNS
{
	static FacebookSNS instance;
	public static FacebookSNS Instance()
	{
		if (instance == null)
			instance = new FacebookSNS();
		return instance;
	}

	public static void Reset()
	{
		instance = null;
	}

	public FacebookUserInfo player = new FacebookUserInfo { id = "100000000000001", firstName = "Local", lastName = "Player", userName = "local.player" };
	public List<FacebookUserInfo> friends = new List<FacebookUserInfo>();
	public Dictionary<string, int> scores = new Dictionary<string, int>();
	public List<string> likedPages = new List<string>();
	public List<string> posts = new List<string>();
	public bool loggedIn;

	public void DetectSSOLoginStatus()
	{
		NativePluginAgent.Send("CallBackFacebookStatusArrived", loggedIn, 0, 0, "");
	}

	public void Login()
	{
		loggedIn = true;
		NativePluginAgent.Send("CallBackLoginOnFacebook", true, "none");
		NativePluginAgent.Send("CallBackUserInfoArrived", player);
	}

	public void Logout()
	{
		loggedIn = false;
		NativePluginAgent.Send("CallBackLogoutFacebook");
	}

	public void PostScore(int score)
	{
		if (!loggedIn)
			return;
		scores[player.id] = score;
		NativePluginAgent.Send("OnPostScoreOnFacebookCallback");
	}

	public void GetScores()
	{
		if (!loggedIn)
		{
			NativePluginAgent.Send("OnGetScoreFromFacebookCallback", null, false, "Not logged in");
			return;
		}
		List<FacebookScoreInfo> list = new List<FacebookScoreInfo>();
		foreach (KeyValuePair<string, int> s in scores)
		{
			FacebookUserInfo user = s.Key == player.id ? player : friends.Find(f => f.id == s.Key);
			string name = user != null ? user.firstName + " " + user.lastName : s.Key;
			list.Add(new FacebookScoreInfo { userId = s.Key, userName = name, score = s.Value });
		}
		NativePluginAgent.Send("OnGetScoreFromFacebookCallback", list, true, "");
	}

	// The local service has no pictures: the address names a file that does not exist unless someone puts it there.
	public void GetUserProfilePicture(string userId, int width, int height)
	{
		string url = "file://" + Path.Combine(Application.persistentDataPath, "facebook", userId + ".jpg");
		NativePluginAgent.Send("OnProfilePicturesURLFromFacebookCallBack", userId, url);
	}

	public void GetUserFriends()
	{
		if (!loggedIn)
			return;
		NativePluginAgent.Send("PrepareDataToInviteFriendCall");
		NativePluginAgent.Send("PrepareDataToHelpFriendCall");
	}

	// The filter is not evaluated: every friend matches.
	public List<FacebookUserInfo> QueryFriends(string filter)
	{
		return loggedIn ? new List<FacebookUserInfo>(friends) : new List<FacebookUserInfo>();
	}

	public void InviteFriends(List<string> userIds, string title, string message, bool frictionless)
	{
		NativePluginAgent.Send("OnFacebookInviteSent", loggedIn && userIds != null && userIds.Count > 0);
	}

	public void SendAppRequest(List<string> userIds, string title, string message, Dictionary<string, string> data, bool frictionless)
	{
		NativePluginAgent.Send("OnFacebookRequestSent", loggedIn && userIds != null && userIds.Count > 0);
	}

	public void PostMessage(string message, string link)
	{
		if (!loggedIn)
		{
			NativePluginAgent.Send("OnPostMessageCallback", false, "Not logged in");
			return;
		}
		posts.Add(message + " " + link);
		NativePluginAgent.Send("OnPostMessageCallback", true, "");
	}

	public void CheckIfPageLiked(string pageId)
	{
		NativePluginAgent.Send("OnCheckIfPageLikedCallback", loggedIn && likedPages.Contains(pageId));
	}
}
