/*
 * Writes the selected event's energy cost as plain digits on enable and on OnChanged; the cost is
 * still fetched when no label is present.
 */
using UnityEngine;

public class UILabelSelectedEventEnergyCost : MonoBehaviour
{
    #region MEMBER VARIABLES

    UILabel label;
    #endregion //MEMBER VARIABLES

    void Awake()
    {
        label = GetComponent<UILabel>();
    }

    void OnEnable()
    {
        Refresh();
    }

    public void OnChanged()
    {
        Refresh();
    }

    void Refresh()
    {
        int cost = EventSelectController.Instance.GetSelectedEventEnergyCost();
        if (label)
            label.text = cost.ToString();
    }
}
