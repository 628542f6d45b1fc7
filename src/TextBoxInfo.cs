using UnityEngine;

/// <summary>
/// Inspector settings of one text box type for TextBoxMgr: the prefab, where it goes, its text key
/// with an optional token to replace, and how it goes away.
/// </summary>
[System.Serializable]
public class TextBoxInfo
{
	public Const.TextBoxType type;

	/// <summary>
	/// A new box of this type destroys the one already showing.
	/// </summary>
	public bool singleInstance;
	/// <summary>
	/// The box removes itself after TextBoxMgr.fadeOutTime; otherwise it stays until destroyed.
	/// </summary>
	public bool fadeOut;
	public bool pauseOnPopups;

	public GameObject txtBoxPrefab;
	public GameObject parentGO;
	public float x;
	public float y;

	public string textKey;
	public string replaceString;
	public Const.ReplaceStringType replaceStringType;
}
