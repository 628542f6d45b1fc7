/*
 * Writes a "Round N - text" title on its label. Before a game finishes it uses the selected game
 * mode's localized title; at the finish it uses the localized win or lose text.
 */
using UnityEngine;

public class FacebookNotSignedUIDynamicTitle : MonoBehaviour
{
    UILabel uiLabel = null;

    private static FacebookNotSignedUIDynamicTitle _instance;
    public static FacebookNotSignedUIDynamicTitle Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
    }

	public void SetDynamicTitle(bool bShowAtFinish, bool bWin = false)
    {
        // The label is fetched on first use rather than in Awake.
        if (uiLabel == null)
        {
            uiLabel = GetComponent<UILabel>();
        }

        if (!bShowAtFinish)
        {
            Const.GameMode _gameMode = EventSelectController.Instance.SelectedGameMode;
            string key = "GameMode." + _gameMode + ".Title";
            string  typeOfGame = LocalizationMgr.Instance.GetTextValue(key);
            // Uses SelectedRound as it stands, with no tutorial offset.
            string round = "Round " + GlobalVars.Instance.SelectedRound;
            uiLabel.text = round + " - " + typeOfGame;
        }
        else
        {
            string typeOfGame = string.Empty;

            if (bWin)
            {
                string key = "Results.YouWin";
                typeOfGame = LocalizationMgr.Instance.GetTextValue(key);
            }
            else
            {
                string key = "Results.YouLose";
                typeOfGame = LocalizationMgr.Instance.GetTextValue(key);
            }

            // LastRoundId minus (TutorialNodesCount - 1) gives the displayed round; a LastRoundId
            // of TutorialNodesCount + 4 reads "Round 5".
            string round = "Round " + ((int)Game.Instance.LastRoundId - (Const.TutorialNodesCount-1));
            uiLabel.text = round + " - " + typeOfGame;
        }
	}
}
