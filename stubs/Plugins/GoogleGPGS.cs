// Stand-in for the Google Play Games (GoogleGPGS) native plug-in: a local player account; achievements and best scores kept in memory.
using System.Collections.Generic;

public class GoogleGPGS
{
	static GoogleGPGS instance;
	public static GoogleGPGS Instance()
	{
		if (instance == null)
			instance = new GoogleGPGS();
		return instance;
	}

	public static void Reset()
	{
		instance = null;
	}

	bool loggedIn;
	public Dictionary<string, int> achievements = new Dictionary<string, int>();
	public Dictionary<string, long> leaderboards = new Dictionary<string, long>();
	// What the last Show* call opened: "achievements" or "leaderboards".
	public string shownUI;

	public bool IsUserLoggedIn()
	{
		return loggedIn;
	}

	public void Login()
	{
		loggedIn = true;
	}

	public void IncrementAchievement(string achievementId, int steps)
	{
		if (!loggedIn)
			return;
		int value;
		achievements.TryGetValue(achievementId, out value);
		achievements[achievementId] = value + steps;
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		long best;
		if (!loggedIn || (leaderboards.TryGetValue(leaderboardId, out best) && best >= score))
			return;
		leaderboards[leaderboardId] = score;
	}

	public void ShowAchievements()
	{
		if (loggedIn)
			shownUI = "achievements";
	}

	public void ShowAllLeaderboards()
	{
		if (loggedIn)
			shownUI = "leaderboards";
	}
}
