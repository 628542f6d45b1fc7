/*
 * Each frame shows as many child energy bars as the selected event costs and hides the rest; the
 * bars are collected once in Start.
 */
using UnityEngine;

public class UIIconSelectedEventEnergyCost : MonoBehaviour
{
    int maxBars;
    EnergyBarAnimation[] bars;

	void Start () 
    {
        // Without includeInactive this skips bars already inactive at Start, and those bars are
        // never shown.
        bars = GetComponentsInChildren<EnergyBarAnimation>();
	}

    void DisplayBars(int numBars)
    {
        for (int i = 0; i < bars.Length; ++i)
        {
            if (i < numBars)
            {
                bars[i].gameObject.SetActive(true);

                // reset position because centering animation is bugged
                bars[i].gameObject.transform.localPosition = Vector3.zero;
                bars[i].GetComponent<UISprite>().color = Color.white;
            }
            else
            {
                bars[i].gameObject.SetActive(false);
            }
        }
    }

	void Update ()
    {
        int cost = EventSelectController.Instance.GetSelectedEventEnergyCost();
        DisplayBars(cost);
	}
}
