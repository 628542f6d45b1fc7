/*
 * Singleton that finds a dialog's DialogData by type and shows it on a DialogComponent. The
 * component is picked by explicit style or, for AutoDetect, by matching its page count to the
 * dialog's text count. currentDialogId and currentDialogStyle remember the dialog last shown, so
 * page queries and paging reuse the same component. The public ShowDialog also records the type as
 * shown in GlobalVars. In Update, Left Alt with the right or left arrow steps through pages and
 * dialogs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DialogController : MonoBehaviour
{
    private int currentDialogId;
    private Const.DialogStyle currentDialogStyle;

    public List<DialogComponent> dialogComponentList;

    [SerializeField]
    private List<DialogData> dialogsList;

    private static DialogController _instance;

    public static DialogController Instance
    {
        get
        {
            return _instance;
        }
    }

    public Const.DialogType CurrentDialog
    {
        get
        {
            return (Const.DialogType)this.currentDialogId;
        }
    }

    public List<DialogData> DialogsList
    {
        get
        {
            return dialogsList;
        }
    }

    public bool ShowingDialog(Const.DialogType dialogType)
    {
        return IsShowingDialog && CurrentDialog == dialogType;
    }

    /// <summary>
    /// True if any registered DialogData object or any dialog panel is active in the hierarchy,
    /// whichever dialog is current.
    /// </summary>
    public bool IsShowingDialog
    {
        get
        {
            for (int i = 0; i < dialogsList.Count; i++) {
                if (dialogsList[i].gameObject.activeInHierarchy) {
                    return true;
                }
            }
            for (int i = 0; i < dialogComponentList.Count; i++) {
                if (dialogComponentList[i].gameObject.activeInHierarchy) {
                    return true;
                }
            }
            return false;
        }
    }

    void Awake()
    {
        _instance = this;
        HideAll();
    }

    /// <summary>
    /// Sorts by dialogType so NextDialog and PrevDialog, which treat ids as positions, step through
    /// dialogs in enum order.
    /// </summary>
    public void ReorderDialogsList()
    {
        //lets reorder the dialogsLists to match the dialogType enum order that we have set 
        this.dialogsList = this.dialogsList.OrderBy(i => i.dialogType).ToList();
    }



    void Update()
    {
        if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.RightArrow)) {
            NextDialog();
        } else if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.LeftArrow)) {
            PrevDialog();
        }
    }

    public void HideAll()
    {
        for (int i = 0; i < dialogComponentList.Count; i++) {
            dialogComponentList[i].gameObject.SetActive(false);
        }
    }

    public bool HasShownDialog(Const.DialogType dialogType)
    {
		return GlobalVars.Instance.GetShownDialog(dialogType);
    }

    public void ShowDialog(Const.DialogType dialogType, Const.DialogStyle dialogStyle = Const.DialogStyle.AutoDetect)
    {
        ShowDialog((int)dialogType, dialogStyle);
        
        GlobalVars.Instance.SetShownDialog(dialogType);
    }
    private void ShowDialog(int dialogId, Const.DialogStyle dialogStyle = Const.DialogStyle.AutoDetect)
    {
        // Looks the dialog up by type, not index; an id with no entry logs an error and leaves the
        // current id and style unchanged.
        var dData = dialogsList.Find(i => ((int)i.dialogType == dialogId));
        if (dData == null) {
            Debug.LogError("could not find dialog " + ((Const.DialogType)dialogId).ToString());
            return;
        }
        currentDialogId = dialogId;
        currentDialogStyle = dialogStyle;

        // Must run after currentDialogId is set, because GetCurrentDialogComponent reads it for
        // the page-count match.
        var dComponent = GetCurrentDialogComponent(dialogStyle);

        dComponent.gameObject.SetActive(true);
        dComponent.ShowDialog(dData.GetCardTextures(), dData.dialogText);
    }

    public bool FinishedSequence()
    {
        var dComponent = GetCurrentDialogComponent(currentDialogStyle);
        return dComponent.FinishedSequence();
    }

    public void NextPage()
    {
        var currentDialog = GetCurrentDialogComponent(currentDialogStyle);
        currentDialog.NextPage();
    }
    
    
	/// <summary>
	/// Uses currentDialogId, not a parameter, to find the dialog data; returns null when no panel
	/// matches.
	/// </summary>
	private DialogComponent GetCurrentDialogComponent(Const.DialogStyle dialogStyle = Const.DialogStyle.AutoDetect)
	{
		var currentDData = dialogsList.Find(i => (int)i.dialogType == currentDialogId);
		
		
		
		DialogComponent outDComponent = null;
		
		// With AutoDetect, a dialog with 3 text entries gets the first panel that has exactly 3
		// labels.
		if (dialogStyle == Const.DialogStyle.AutoDetect) {
			// pick the component whose page count matches the current dialog's text count
			outDComponent = dialogComponentList.Find(i => i.labels.Length == currentDData.dialogText.Length);
		} else {
			outDComponent = dialogComponentList.Find(i => i.dialogStyle == dialogStyle);
		}
		return outDComponent;
	}
    
    
    private void NextDialog()
    {
        // While pages remain, it moves one page; on the last page it wraps to the next id, so id 4
        // of 5 dialogs goes to 0.
        if (this.FinishedSequence()) {
            HideAll();
            currentDialogId = (currentDialogId + 1) % dialogsList.Count;
            // This int overload uses AutoDetect style and does not record the dialog as shown.
            ShowDialog(currentDialogId);
        } else {
            NextPage();
        }
    }

    private void PrevDialog()
    {
        HideAll();
        currentDialogId -= 1;
        // Wraps from 0 back to the last id.
        if (currentDialogId < 0) {
            currentDialogId = dialogsList.Count - 1;
        }
        ShowDialog(currentDialogId);
    }
}
