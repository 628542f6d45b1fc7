// Stand-in for the GameCenter plug-in: the device has one local game-services account, so it reports GoogleGPGS's sign-in.
public class GameCenter
{
	static GameCenter instance;
	public static GameCenter Instance
	{
		get
		{
			if (instance == null)
				instance = new GameCenter();
			return instance;
		}
	}

	public bool IsUserLoggedIn()
	{
		return GoogleGPGS.Instance().IsUserLoggedIn();
	}
}
