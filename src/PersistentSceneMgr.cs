using UnityEngine;

/// <summary>
/// Lives in the menus' scene, which stays loaded while a fight or the runner plays beside it.
/// LoadStage leaves the game for the stage screen.
/// </summary>
public class PersistentSceneMgr : MonoBehaviour
{
	private static PersistentSceneMgr _instance;
	public static PersistentSceneMgr Instance { get { return _instance; } }

	void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// Hides the fight or the runner, brings back the energy banner that StartGame hid (the
	/// results keep it up) and shows the stage.
	/// </summary>
	public void LoadStage()
	{
		GlobalVars.Instance.HideGame();

		if (EnergyBannerListener.Instance)
			EnergyBannerListener.Instance.transform.parent.gameObject.SetActive(true);

		MainMenuListener.Instance.StageGO.SetActive(true);
	}
}
