/*
 * Keeps the stage's Fighter avatars and decides which one is active and visible. On Awake it
 * collects each object tagged Player that carries a Fighter and hides them all. It then shows
 * either a random one or the one matching the champion stored in GlobalVars. NextPlayer and
 * PrevPlayer step cyclically through the players array in the order it was found, placing the new
 * avatar where the old one stood, with SlideOut and SlideIn around the swap. Other stage scripts
 * reach the current fighter through the static Instance and the Player property, and Instance is
 * null until Awake has run.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class AvatarSwitcherStage : MonoBehaviour {

    /// <summary>
    /// Init refills this from the Player tag, so any inspector values are replaced; its order fixes
    /// the cycling order of NextPlayer and PrevPlayer.
    /// </summary>
    public GameObject[] players;
    /// <summary>
    /// The avatar currently shown, stays null until RegisterAvatars activates one.
    /// </summary>
    public Fighter activePlayer = null;

    /// <summary>
    /// When set, the first avatar is picked at random; otherwise the champion saved in GlobalVars
    /// is used.
    /// </summary>
    public bool startWithRandomPlayer = true;

    static AvatarSwitcherStage _instance;

    public Fighter Player { get { return activePlayer; } }
    public static AvatarSwitcherStage Instance { get { return _instance; } }

    void Awake() {
        // Assigned before Init so the static accessor is ready as soon as this Awake finishes.
        _instance = this;
        Init();
    }

    void Init() {

        List<GameObject> avatars = GameObject.FindGameObjectsWithTag("Player").ToList();
        // Drops tagged objects without a Fighter, so later GetComponent<Fighter>() calls on this
        // array find one.
        players = avatars.FindAll(i => i.GetComponent<Fighter>() != null).ToArray();

        if (players.Length > 0) {

            // Exceeding the champion limit is only logged; registration still goes ahead with
            // every fighter found.
            if (players.Length > Const.NUM_MAX_CHAMPIONS) {
                Debug.LogError("too many fighters (" + players.Length + "), try different layer/tag masks");
            }

            RegisterAvatars();

        } else {
            Debug.LogError("could not find players");
        }
    }

    // --------

    void RegisterAvatars() {
        if (players.Length > 0) {
            // Everything is hidden first so the one activated below is the only avatar visible at
            // start.
            DeactivateAll(players);

            if (startWithRandomPlayer) {
                activePlayer = ActivateRandom(players);
            }
            else {
                activePlayer = ActivateByChampion(players, GlobalVars.Instance.GetPlayerChampion());
            }

            // Unity's overloaded bool test treats both null and a destroyed Fighter as false.
            if (!activePlayer) {
                Debug.LogError("could not activate player");
            }
        }
    }

    void DeactivateAll(GameObject[] gameObjects) {
        for (int i = 0; i < gameObjects.Length; i++) {
            gameObjects[i].SetActive(false);
        }
    }

    // ---- pickers

    Fighter ActivateByChampion(GameObject[] gameObjects, Const.Champion champion) {
        // k counts only entries that have a Fighter, and its value at the first matching champion
        // becomes the index used below; with every entry valid k equals i, so a match at index 2
        // gives pos 2.
        int pos = -1;
        int k = 0;
        for (int i = 0; i < gameObjects.Length; i++) {
            if (gameObjects[i].GetComponent<Fighter>() == null) {
                Debug.LogError("found a problem, invalid fighter in AvatarSwitcherStage...");
                continue;
            }
            if (gameObjects[i].GetComponent<Fighter>().champion == champion) {
                pos = k;
                break;
            }
            k++;
        }

        // When no fighter matches, it returns null without activating anything, and callers store
        // that null in activePlayer.
        if (pos < 0) {
            Debug.LogError("could not activate champion " + champion.ToString() + " for stage... some timing issue maybe?");
            return null;
        }

        Fighter selected = gameObjects[pos].GetComponent<Fighter>();
        return ActivateCharacter(selected);
    }

    Fighter ActivateRandomByFamily(GameObject[] gameObjects, Const.ToyFamily toyFamily) {
        var filteredGOs = new List<GameObject>();
        for (int i = 0; i < gameObjects.Length; i++) {
            if (gameObjects[i].GetComponent<Fighter>().toyFamily == toyFamily) {
                filteredGOs.Add(gameObjects[i]);
            }
        }

        // Integer Random.Range excludes the upper bound, so three matching fighters give alea 0, 1
        // or 2; it needs at least one fighter of that family.
        int alea = UnityEngine.Random.Range(0, filteredGOs.ToArray().Length);

        Fighter selected = filteredGOs[alea].GetComponent<Fighter>();
        return ActivateCharacter(selected);
    }

    Fighter ActivateRandom(GameObject[] gameObjects) {
        // Picks an index from 0 to Length-1 with equal chance.
        int alea = UnityEngine.Random.Range(0, gameObjects.Length);
        Fighter selected = gameObjects[alea].GetComponent<Fighter>();
        return ActivateCharacter(selected);
    }

    // ---- swipers

    Fighter NextAvatar(GameObject[] gameObjects, Fighter activeFighter, bool bOnlyBoughtChampions = false) {

        // The outgoing avatar's position is captured so the incoming one appears at the same spot.
        Vector3 topPos = activeFighter.gameObject.transform.position;
        // Bounds are disabled on the outgoing avatar; ActivateCharacter re-enables them on the
        // incoming one.
        activeFighter.gameObject.GetComponent<AvatarBounds>().enabled = false;

        int pos = GetPositionInArray(gameObjects, activeFighter.gameObject);
        // Wraps past the end: with 3 players and the active one at index 2, (2 + 1) % 3 gives 0.
        pos = (pos + 1) % gameObjects.Length;

        Fighter next = gameObjects[pos].GetComponent<Fighter>();
        ActivateCharacter(next);
        next.gameObject.transform.position = topPos;

        return next;
    }

    Fighter PrevAvatar(GameObject[] gameObjects, Fighter activeFighter, bool bOnlyBoughtChampions = false) {

        Vector3 topPos = activeFighter.gameObject.transform.position;
        activeFighter.gameObject.GetComponent<AvatarBounds>().enabled = false;
        
        int pos = GetPositionInArray(gameObjects, activeFighter.gameObject);
        // Steps back and wraps: from index 0 it reaches -1 and is reset to the last index, 2 for
        // three players.
        pos--;
        if (pos < 0) {
            pos = gameObjects.Length - 1;
        }

        Fighter prev = gameObjects[pos].GetComponent<Fighter>();
        ActivateCharacter(prev);
        prev.gameObject.transform.position = topPos;

        return prev;
    }

    /// <summary>
    /// Linear search by reference; when the object is absent it logs and returns 0, so callers then
    /// act on the first element.
    /// </summary>
    int GetPositionInArray(GameObject[] gameObjects, GameObject goToFind) {
        for (int i = 0; i < gameObjects.Length; i++) {
            if (gameObjects[i] == goToFind) {
                return i;
            }
        }
        Debug.LogError("Could Not Find (GetPositionInArray), THIS SHOULD NOT HAPPEN !!!");
        return 0;
    }

    Fighter ActivateCharacter(Fighter fighter) {
        // Shows the fighter and turns its AvatarBounds on; it does not hide any other avatar.
        fighter.gameObject.SetActive(true);
        fighter.gameObject.GetComponent<AvatarBounds>().enabled = true;
        return fighter;
    }

    // --------

    void Update() {
    }

    /// <summary>
    /// Right arrow steps forward and left arrow back, once per key press.
    /// </summary>
    void TestSwitcher() {
        if (Input.GetKeyDown(KeyCode.RightArrow)) {
            NextPlayer();
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
            PrevPlayer();
        }
    }

    // --------

    bool InSpecialsPopup() {
        // The specials popup counts as open only if the listener exists and its object is active
        // in the hierarchy.
        if (SpecialAttackListener.Instance && SpecialAttackListener.Instance.gameObject.activeInHierarchy) {
            return true;
        }

        return false;
    }

    public void NextPlayer() {
        // Switching is refused while the current fighter is busy or mid-transition, so quick
        // presses cannot start a second slide.
        if (activePlayer.IsIdle() && !activePlayer.InTransition()) {
            var bOnlyBoughtChampions = InSpecialsPopup();

            // SlideOut runs on the old fighter before activePlayer is reassigned, and SlideIn then
            // runs on the new one.
            activePlayer.SlideOut();
            activePlayer = NextAvatar(players, activePlayer, bOnlyBoughtChampions);
            activePlayer.SlideIn();
        }
    }

    public void PrevPlayer() {
        if (activePlayer.IsIdle() && !activePlayer.InTransition()) {
            var bOnlyBoughtChampions = InSpecialsPopup();

            activePlayer.SlideOut();
            activePlayer = PrevAvatar(players, activePlayer, bOnlyBoughtChampions);
            activePlayer.SlideIn();
        }
    }

    // --------

    // to be used when coming from Upgrades Popup
    public void FitSelectedChampion() {
        // Nothing changes if the shown fighter already matches the selected champion.
        if (activePlayer.champion == GlobalVars.Instance.GetPlayerChampion()) {
            return;
        }

        // The current avatar is hidden through its slot in players before the selected champion's
        // avatar is shown.
        int pos = GetPositionInArray(players, activePlayer.gameObject);
        players[pos].SetActive(false);
        activePlayer = ActivateByChampion(players, GlobalVars.Instance.GetPlayerChampion());
    }
}
