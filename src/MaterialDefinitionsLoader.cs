using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the reskin materials of every champion for the session; LoadFighters gives each loaded
/// fighter's reskins the materials listed here. Persists across scenes; a second copy removes itself.
/// </summary>
public class MaterialDefinitionsLoader : MonoBehaviour
{
	public List<MaterialDefinitionInfo> infos = new List<MaterialDefinitionInfo>();

	private static MaterialDefinitionsLoader _instance;
	public static MaterialDefinitionsLoader Instance { get { return _instance; } }

	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
