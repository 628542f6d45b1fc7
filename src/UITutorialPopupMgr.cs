/*
 * Shows one popup at a time, chosen by casting the popup type to an index into popupGO. It freezes
 * the game with a zero time scale until OnOK sets it back. Hiding deactivates every popup and the
 * manager's own object.
 */
using UnityEngine;

public class UITutorialPopupMgr : MonoBehaviour
{
    bool bIsShowing;

    static UITutorialPopupMgr _instance;

	public GameObject[] popupGO = new GameObject[System.Enum.GetValues (typeof(Const.TutorialPopupType)).Length];

    public bool IsShowing
    {
        get
        {
            return bIsShowing;
        }
    }

    public static UITutorialPopupMgr Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake ()
    {
        _instance = this;
        HideAll ();
	}
	
	public void HideAll()
	{
        bIsShowing = false;
        for (int i = 0; i < popupGO.Length; i++)
		{
			if (popupGO[i] != null)
			{
				popupGO[i].SetActive(false);
			}
		}
		gameObject.SetActive(false);
	}
	
	public void Show (Const.TutorialPopupType popupType)
	{
		HideAll();
		
		Time.timeScale = 0.0f;

		popupGO[(int)popupType].SetActive(true);
		gameObject.SetActive(true);

        bIsShowing = true;
	}

	public void OnOK ()
	{
		// Sets the time scale to exactly 1, not to whatever value was in effect before Show.
		Time.timeScale = 1.0f;
		
		HideAll();
	}
}
