/*
 * Picks which one of the scene's tagged runner avatars is live. Awake gathers every active object
 * tagged Player into players. RegisterAvatars, which must run after Awake, hides them all and
 * activates one, either at random or the one whose Runner champion matches the selected data. It
 * stores that Runner in activePlayer for the Player property. The Next and Prev helpers step
 * through the same array with wraparound and move the newly activated avatar to the current world
 * position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class AvatarSwitcherRunner : MonoBehaviour
{
    public GameObject[] players;
    public Runner activePlayer;

    public bool startWithRandomPlayer = true;

    private static AvatarSwitcherRunner _instance;

    public Runner Player
    {
        get
        {
            return activePlayer;
        }
    }

    public static AvatarSwitcherRunner Instance
    {
        get
        {
            // The lazy lookup covers callers that run before Awake has stored the instance; Awake
            // then overwrites it with this.
            if (_instance == null)
            {
                // Search for instance
                _instance = FindObjectOfType(typeof(AvatarSwitcherRunner)) as AvatarSwitcherRunner;
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        // FindGameObjectsWithTag returns only active objects, so the array must be captured here,
        // before RegisterAvatars deactivates them; an avatar that is inactive at this point never
        // enters the rotation.
        players = GameObject.FindGameObjectsWithTag("Player");
    }

    public void RegisterAvatars()
    {
        if (players.Length > 0)
        {
            // deactivate all haircuts
            DeactivateAll(players);

            // activate random
            if (startWithRandomPlayer || GlobalVars.Instance.SelectedTBData == null)
            {
                // This branch runs when random selection is configured or when no selection
                // exists, so SelectedTBData is only dereferenced on the other branch, where it is
                // non-null.
                activePlayer = ActivateRandom(players);
            }
            else
            {
                // activate current selected character
                activePlayer = ActivateByChampion(players, GlobalVars.Instance.SelectedTBData.champion);
                // we know they are all on the charcter list, apply skin material
                activePlayer.GetComponent<MaterialChangerRunner>().ApplySelectedMaterial();
            }
        }
    }

    void DeactivateAll(GameObject[] gameObjects)
    {
        foreach (var haircut in gameObjects)
        {
            haircut.SetActive(false);
        }
    }

    /// <summary>
    /// If no runner matches the champion, the first object is used because pos stays 0.
    /// </summary>
    Runner ActivateByChampion(GameObject[] gameObjects, Const.Champion champion)
    {
        int pos = 0;
        int counter = 0;

        foreach (var item in gameObjects)
        {
            if (item.GetComponent<Runner>().champion == champion)
            {
                pos = counter;
                break;
            }
            counter++;
        }

        Runner activeRunner = gameObjects[pos].GetComponent<Runner>();
        return ActivateCharacter(activeRunner);
    }

    Runner ActivateRandomByFamily(GameObject[] gameObjects, Const.ToyFamily toyFamily)
    {

        List<GameObject> usableHaircuts = new List<GameObject>();

        // search all haircuts that have the current haircut family
        foreach (var item in gameObjects)
        {
            if (item.GetComponent<Runner>().toyFamily == toyFamily)
            {
                usableHaircuts.Add(item);
            }
        }

        // Random.Range with ints excludes the upper bound, so with 3 matching avatars randomPos is
        // 0, 1 or 2.
        int randomPos = UnityEngine.Random.Range(0, usableHaircuts.ToArray().Length);

        Runner activeRunner = usableHaircuts[randomPos].GetComponent<Runner>();

        return ActivateCharacter(activeRunner);


    }

    // activate random haircut
    Runner ActivateRandom(GameObject[] gameObjects)
    {
        int randomPos = UnityEngine.Random.Range(0, gameObjects.Length);
        Runner activeRunner = gameObjects[randomPos].GetComponent<Runner>();

        return ActivateCharacter(activeRunner);
    }

    Runner NextAvatar(GameObject[] gameObjects, Runner activeRunner)
    {
        Vector3 currentPos = activeRunner.gameObject.transform.position;
        // The outgoing avatar stays active; only its AvatarBounds is switched off before the next
        // avatar is placed at its position.
        activeRunner.gameObject.GetComponent<AvatarBounds>().enabled = false;

        int currentPosInArray = GetPositionInArray(gameObjects, activeRunner.gameObject);
        // Modulo wraps forward: with 3 avatars, index 2 becomes (2 + 1) % 3 = 0.
        currentPosInArray = (currentPosInArray + 1) % gameObjects.Length;

        Runner myRunner = gameObjects[currentPosInArray].GetComponent<Runner>();
        ActivateCharacter(myRunner);

        myRunner.gameObject.transform.position = currentPos;

        return myRunner;
    }

    Runner PrevAvatar(GameObject[] gameObjects, Runner activeRunner)
    {
        Vector3 currentPos = activeRunner.gameObject.transform.position;
        activeRunner.gameObject.GetComponent<AvatarBounds>().enabled = false;

        int currentPosInArray = GetPositionInArray(gameObjects, activeRunner.gameObject);
        currentPosInArray = currentPosInArray - 1;

        // Wraps backward: from index 0 the step gives -1, which maps to the last index, Length -
        // 1.
        if (currentPosInArray < 0)
        {
            currentPosInArray = gameObjects.Length - 1;
        }

        Runner myRunner = gameObjects[currentPosInArray].GetComponent<Runner>();
        ActivateCharacter(myRunner);

        myRunner.gameObject.transform.position = currentPos;

        return myRunner;
    }

    int GetPositionInArray(GameObject[] gameObjects, GameObject goToFind)
    {
        for (int i = 0; i < gameObjects.Length; i++)
        {
            if (gameObjects[i] == goToFind)
            {
                return i;
            }
        }

        Debug.LogError("Could Not Find (GetPositionInArray), THIS SHOULD NOT HAPPEN !!!");
        // Falls back to 0 after logging, so an avatar that is not in the array makes Next land on
        // index 1 and Prev on the last index.
        return 0;
    }

    Runner ActivateCharacter(Runner runner)
    {
        runner.gameObject.SetActive(true);
        return runner;
    }
}
