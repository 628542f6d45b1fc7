/*
 * Sets its label to "WINNER!" or "LOSER" from Game.Instance.IsWinner. bWinnerUI picks which word
 * this label shows, and the label is blank when the outcome is the other one. It refreshes when
 * enabled and when OnChanged is called.
 */
using System;
using UnityEngine;

public class FacebookNotSignedUIDynamicResult : MonoBehaviour
{
    public bool bWinnerUI = false;

    private UILabel uiLabel;

    void Awake()
    {
        uiLabel = GetComponent<UILabel>();
    }

    void OnEnable()
    {
        Refresh();
    }

    public void OnChanged()
    {
        Refresh();
    }

    private void Refresh()
    {
        if (Game.Instance.IsWinner)
        {
            if (bWinnerUI)
            {
                uiLabel.text = "WINNER!";
            }
            else
            {
                uiLabel.text = String.Empty;
            }
        }
        else
        {
            if (bWinnerUI)
            {
                uiLabel.text = String.Empty;
            }
            else
            {
                uiLabel.text = "LOSER";
            }
        }
    }
}
