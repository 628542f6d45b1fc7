/*
 * Holds a dialog's type, card sources and text keys. Each instance adds itself to
 * DialogController's list in Awake. The first Start to run re-sorts that list once, and each
 * instance then deactivates its own object.
 */
using UnityEngine;

public class DialogData : MonoBehaviour
{
    public Const.DialogType dialogType;
    public Object dialogPrefab;
    public DialogCardData[] dialogCardData;
    public string[] dialogText;

    /// <summary>
    /// Because the flag is static, only the first Start across all instances sorts; DialogData
    /// added after that stays appended unsorted.
    /// </summary>
    public static bool needToReorderList = true;

    void Awake()
    {
        // DialogController.Instance must already be set when this runs, or the call throws.
        DialogController.Instance.DialogsList.Add(this);
    }

    void Start()
    {
        if (needToReorderList) {
            needToReorderList = false;
            DialogController.Instance.ReorderDialogsList();
        }    
        
        
        this.gameObject.SetActive(false);
    }

    public Texture2D[] GetCardTextures()
    {
        var nEntries = this.dialogCardData.Length;
        var dialogCardDataTextures = new Texture2D[nEntries];

        // The result keeps the same indices as dialogCardData; an unknown card type logs an error
        // and leaves its slot null.
        for (int i = 0; i < nEntries; i++) {
            switch (this.dialogCardData[i].dialogCardType) {
                case Const.DialogCardType.UseDialogCard:
                    dialogCardDataTextures[i] = this.dialogCardData[i].cardTexture;
                    break;

                case Const.DialogCardType.UseOpponentCard:
                    dialogCardDataTextures[i] = GlobalVars.Instance.GetOpponentCard();
                    break;

                case Const.DialogCardType.UsePlayerCard:
                    dialogCardDataTextures[i] = GlobalVars.Instance.GetPlayerCard();
                    break;

                default:
                    Debug.LogError("unimplemented card type " + this.dialogCardData[i].dialogCardType.ToString());
                    break;
            }
        }
        return dialogCardDataTextures;
    }
}
