/*
 * Steps through a fixed chain of intro tutorial boxes, one at a time. Enabling the manager shows
 * the current box, and a Fire1 press while it shows hides every box and moves to the next type. A
 * box whose Show returns false is skipped straight to the next one. The chain ends after RapidTap,
 * leaving every box hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialBoxMgr : MonoBehaviour
{
    static TutorialBoxMgr _instance;
    public static TutorialBoxMgr Instance
    {
        get
        {
            return _instance;
        }
    }
    [SerializeField]
    List<TutorialBox> tutorials = new List<TutorialBox>();

    /// <summary>
    /// Kept across disables, so re-enabling resumes at the last box reached rather than at the
    /// start.
    /// </summary>
    Const.TutorialType currentTutorialType = Const.TutorialType.IntroTimer;


    void Awake()
    {
        _instance = this;
        HideAll();
    }

    void OnEnable()
    {
        ShowTutorialBox(currentTutorialType);
    }

    void HideAll()
    {
        for (int i = 0; i < tutorials.Count; i++)
        {
            tutorials[i].Hide();
        }
    }

    void ShowTutorialBox(Const.TutorialType type)
    {
        currentTutorialType = type;
        // Find returns null when no box has this type, so every type in the chain needs a box in
        // the list. Skipping works by recursing through ShowNextTutorial: if IntroLife declines,
        // IntroPie is tried within the same call.
        if (!tutorials.Find(i => i.Type == type).Show())
        {
            ShowNextTutorial();
        }
    }

    void Update()
    {
        if (Input.GetButtonDown("Fire1") && IsShowingTutorial())
        {
            ShowNextTutorial();
        }
    }

    public bool IsShowingTutorial()
    {
        return tutorials.Find(i => i.Type == currentTutorialType).IsShowing;
    }


    void ShowNextTutorial()
    {
        HideAll();

        Const.TutorialType nextType;
        // Any type outside the chain, including None, maps to None, so nothing further is shown.
        switch (currentTutorialType)
        {
            case Const.TutorialType.IntroTimer:
                nextType = Const.TutorialType.IntroLife;
                break;
            case Const.TutorialType.IntroLife:
                nextType = Const.TutorialType.IntroPie;
                break;
            case Const.TutorialType.IntroPie:
                nextType = Const.TutorialType.IntroPerfectMoves;
                break;
            case Const.TutorialType.IntroPerfectMoves:
                nextType = Const.TutorialType.IntroPickups;
                break;
            case Const.TutorialType.IntroPickups:
                nextType = Const.TutorialType.IntroSwitcher;
                break;
            case Const.TutorialType.IntroSwitcher:
                nextType = Const.TutorialType.IntroSpecialsAttacks;
                break;
            case Const.TutorialType.IntroSpecialsAttacks:
                nextType = Const.TutorialType.IntroSpecialsAttacks_AutoEquipped;
                break;
            case Const.TutorialType.IntroSpecialsAttacks_AutoEquipped:
                nextType = Const.TutorialType.RapidTap;
                break;
            case Const.TutorialType.RapidTap:
                nextType = Const.TutorialType.None;
                break;
            default:
                nextType = Const.TutorialType.None;
                break;
        }

        if (nextType != Const.TutorialType.None)
        {
            ShowTutorialBox(nextType);
        }
    }
}
