/*
 * Keeps one scene-wide switcher that gathers every GameObject tagged Player when it wakes, hides
 * them all and picks one as the active AvatarUpgrade, either at random or by the selected
 * champion. NextPlayer and PrevPlayer then step through the same players array in a ring, hiding
 * the current avatar and moving the next one to its position. The players array and activePlayer
 * are the shared state, and the stepping methods expect activePlayer to be one of the array's
 * entries.
 */
using UnityEngine;

public class AvatarSwitcherUpgrade : MonoBehaviour {
    public bool startWithRandomPlayer = true;
    public GameObject[] players;
    public AvatarUpgrade activePlayer;
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one Instance returns.
    /// </summary>
    static AvatarSwitcherUpgrade _instance;

    public AvatarUpgrade Player {
        get { return activePlayer; }
    }

    public static AvatarSwitcherUpgrade Instance {
        get { return _instance; }
    }

    void Awake() {
        _instance = this;

        // FindGameObjectsWithTag returns only active objects, so avatars must be active when this
        // runs; RegisterAvatars then hides them.
        players = GameObject.FindGameObjectsWithTag("Player");
        RegisterAvatars();
    }

    void RegisterAvatars() {
        // With no tagged players, nothing is hidden and activePlayer keeps its inspector value.
        if (players.Length > 0) {
            DeactivateAll(players);
            if (startWithRandomPlayer) {
                activePlayer = ActivateRandom(players);
            } else {
                activePlayer = ActivateByChampion(players, GlobalVars.Instance.SelectedTBData.champion);
            }
        }
    }

    void DeactivateAll(GameObject[] gameObjects) {
        for (int i = 0; i < gameObjects.Length; i++) {
            gameObjects[i].SetActive(false);
        }
    }

    AvatarUpgrade ActivateByChampion(GameObject[] gameObjects, Const.Champion champion) {
        return null;
    }

    AvatarUpgrade ActivateRandomByFamily(GameObject[] gameObjects, Const.ToyFamily toyFamily) {
        return null;
    }

    AvatarUpgrade ActivateRandom(GameObject[] gameObjects) {
        // Random.Range with int arguments excludes the upper bound, so idx lies in 0..Length-1.
        int idx = Random.Range(0, gameObjects.Length);
        AvatarUpgrade au = gameObjects[idx].GetComponent<AvatarUpgrade>();
        return ActivateCharacter(au);
    }

    AvatarUpgrade NextAvatar(GameObject[] gameObjects, AvatarUpgrade activeAvatar) {
        Vector3 currentPos = activeAvatar.gameObject.transform.position;
        int currentPosInArray = GetPositionInArray(gameObjects, activeAvatar.gameObject);
        gameObjects[currentPosInArray].SetActive(false);

        // Wraps to the start: with 3 players, index 2 becomes 0.
        currentPosInArray = (currentPosInArray + 1) % gameObjects.Length;
        AvatarUpgrade newPlayer = gameObjects[currentPosInArray].GetComponent<AvatarUpgrade>();
        ActivateCharacter(newPlayer);
        // The new avatar takes over the old one's world position so the switch happens in place.
        newPlayer.gameObject.transform.position = currentPos;

        return newPlayer;
    }

    AvatarUpgrade PrevAvatar(GameObject[] gameObjects, AvatarUpgrade activeAvatar) {
        Vector3 currentPos = activeAvatar.gameObject.transform.position;
        int currentPosInArray = GetPositionInArray(gameObjects, activeAvatar.gameObject);
        gameObjects[currentPosInArray].SetActive(false);

        currentPosInArray--;
        // Wraps to the end: with 3 players, index 0 becomes 2.
        if (currentPosInArray < 0) {
            currentPosInArray = gameObjects.Length - 1;
        }
        AvatarUpgrade newPlayer = gameObjects[currentPosInArray].GetComponent<AvatarUpgrade>();
        ActivateCharacter(newPlayer);
        newPlayer.gameObject.transform.position = currentPos;

        return newPlayer;
    }

    int GetPositionInArray(GameObject[] gameObjects, GameObject goToFind) {
        for (int i = 0; i < gameObjects.Length; i++) {
            if (gameObjects[i] == goToFind) {
                return i;
            }
        }
        // If the object is absent, logs an error and falls back to index 0.
        Debug.LogError("Could Not Find (GetPositionInArray), THIS SHOULD NOT HAPPEN !!!");
        return 0;
    }

    AvatarUpgrade ActivateCharacter (AvatarUpgrade avatar) {
        return avatar;
    }


    // Update is called once per frame
    void Update() {
    }

    void TestSwitcher() {
        // TEST
        if (Input.GetKeyDown(KeyCode.RightArrow)) {
            NextPlayer();
        } else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
            PrevPlayer();
        }
    }

    public void NextPlayer() {
        activePlayer = NextAvatar(players, activePlayer);
    }

    public void PrevPlayer() {
        activePlayer = PrevAvatar(players, activePlayer);
    }

    public void FitSelectedChampion() {
    }
}
