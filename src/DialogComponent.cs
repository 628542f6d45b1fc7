/*
 * A dialog panel with one label per page; ShowDialog fills its textures and localized texts, and
 * pages are then shown one at a time by toggling each label's parent.
 */
using UnityEngine;

public class DialogComponent : MonoBehaviour
{
    public Const.DialogStyle dialogStyle;
    public UITexture[] textures;
    public UILabel[] labels;
    
    private int currentPage;

    public int GetCurrentPage()
    {
        return currentPage;
    }
    public int GetNumPages()
    {
        return labels.Length;
    }

    public bool FinishedSequence()
    {
        // True on the last page; with three labels, that is page 2.
        return this.GetCurrentPage() == this.GetNumPages() - 1;
    }

    public void NextPage()
    {
        currentPage += 1;
        UpdatePage();
    }

    public void ShowDialog(Texture2D[] cardTexture, string[] dialogText)
    {
        // update Textures
        for (int t = 0; t < textures.Length; t++) {
            // Stops at the first missing or null texture, so later slots keep whatever they showed
            // before.
            if (t >= cardTexture.Length || cardTexture[t] == null) {
                break;
            }
            textures[t].mainTexture = cardTexture[t];
        }

        // update dialogText
        for (int l = 0; l < labels.Length; l++) {
            if (l >= dialogText.Length || dialogText[l] == null) {
                break;
            }
			labels[l].text = LocalizationMgr.Instance.GetTextValue(dialogText[l]);
        }

        currentPage = 0;
        UpdatePage();
    }

    private void UpdatePage()
    {
        for (int i = 0; i < labels.Length; i++) {
            // Only the parent of the label at currentPage stays active; past the last page, none
            // are.
            labels[i].transform.parent.gameObject.SetActive(currentPage == i);
        }
    }
}
