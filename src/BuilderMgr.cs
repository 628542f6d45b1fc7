/*
 * Singleton that, whenever enabled, shows the toy builder and silhouette for the current champion.
 */
using UnityEngine;

public class BuilderMgr : MonoBehaviour
{
	//REFERENCES
    public BuilderToys _builderToys;
	public BuilderSilhouettes _builderSilhouettes;

	private int _currentChampionId;

	private static BuilderMgr _instance;
	public static BuilderMgr Instance
	{
		get
		{
			return _instance;
		}
	}
	public Const.Champion CurrentChampion
	{
		get
		{
			return (Const.Champion)_currentChampionId;
		}
	}
	void Awake()
	{
		_instance = this;
	}
	void OnEnable()
	{
		// Both calls index arrays by the champion's integer value, so each array must follow
		// Const.Champion order.
		_builderToys.ActivateToy(CurrentChampion);
		_builderSilhouettes.ActivateSilhouette(CurrentChampion);
	}
	void Update()
	{
	}

}
