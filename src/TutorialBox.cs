using UnityEngine;

/// <summary>
/// One box of the fight's intro tutorial chain (TutorialBoxMgr). Each box is shown once per
/// profile: the shown flag is saved through GlobalVars when it appears.
/// </summary>
public class TutorialBox : MonoBehaviour
{
	#region Members

	[SerializeField] private Const.TutorialType _type;

	#endregion
	#region Properties

	public Const.TutorialType Type
	{
		get { return _type; }
	}

	public bool IsShowing
	{
		get { return gameObject.activeSelf; }
	}

	#endregion
	#region Methods

	/// <summary>
	/// Returns false, showing nothing, when this box was already shown, so the manager moves on
	/// to the next one.
	/// </summary>
	public bool Show()
	{
		if (GlobalVars.Instance.GetShownTutorialBox(_type))
			return false;

		gameObject.SetActive(true);
		GlobalVars.Instance.SetShownTutorialBox(_type);
		return true;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	#endregion
}
