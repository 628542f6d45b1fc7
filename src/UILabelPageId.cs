/*
 * Each frame writes the selected page as a one-based tier, so page 0 reads "Tier 1".
 */
using UnityEngine;

public class UILabelPageId : MonoBehaviour
{
    #region MEMBER VARIABLES

    UILabel label;
    #endregion //MEMBER VARIABLES

    void Awake()
    {
        label = GetComponent<UILabel>();
    }

    void Update()
    {
        int pageId = EventSelectController.Instance.GetSelectedPageId();
        label.text = "Tier " + (pageId + 1).ToString();
    }
}
