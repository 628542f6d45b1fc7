/*
 * Decides which fighter avatar is shown on the player side and on the enemy side, and handles
 * switching between them. Awake stores the singleton and collects the tagged Player and Enemy
 * objects that carry a Fighter. RegisterAvatars hides every avatar and shows one per side, chosen
 * at random, by champion, or from the ladder with an enemy reskin. SwitchToChampion only queues a
 * change. Update applies it once the current fighter is idle and not in transition: the old one
 * slides out and the matching one is activated and slides in beside the player. Next/Prev step
 * through the arrays with wraparound, and the new fighter takes the old one's position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AvatarSwitcherGame : MonoBehaviour 
{
    /// <summary>
    /// Filled by Init from the tagged scene objects; the array order is the cycling order for
    /// NextAvatar and PrevAvatar.
    /// </summary>
    public GameObject[] players;
    public GameObject[] enemies;

    public Fighter activePlayer;
    public Fighter activeEnemy;

    public bool startWithRandomPlayer = true;
    public bool startWithRandomEnemy = true;

    public Const.Champion startChampionPlayer = Const.Champion.Viking;
    public Const.Champion startChampionEnemy = Const.Champion.Aldebaran;
    public bool startWithChampionPlayer = false;

	[SerializeField]
	private UICharacterSwitcher switcher;

    /// <summary>
    /// Set by SwitchToChampion and cleared by UpdateCharacterSwitch just before the switch runs, so
    /// each request is applied once; OnEnable also clears them.
    /// </summary>
    public bool queuedSwitchPlayer = false;
    public bool queuedSwitchEnemy = false;
    /// <summary>
    /// Target champions that the Process methods look for once the matching queued flag is acted
    /// on.
    /// </summary>
    public Const.Champion queuedChampionPlayer;
    public Const.Champion queuedChampionEnemy;

	public UICharacterSwitcher Switcher
	{
		get{return switcher;}
	}

    public Fighter Player
    {
        get { return activePlayer; }
        set { activePlayer = value; }
    }

    public Fighter Enemy
    {
        get { return activeEnemy; }
        set { activeEnemy = value; }
    }

    private static AvatarSwitcherGame _instance;

    public static AvatarSwitcherGame Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// One flag per enemy id, marking that a random reskin has already been given to that enemy;
    /// indexed by Game.Instance.CurrentEnemyId in ReskinEnemy.
    /// </summary>
    private bool[] bEnemyReskined = new bool[4];

    private void Awake()
    {
        // The instance is assigned before Init so other code can reach it through Instance as soon
        // as this object wakes.
        _instance = this;
        Init();
    }

    private void OnEnable()
    {
        LevelMgr.Instance.CurrentLevel.ChooseRandomStartPos();
        // Drops any switch queued before the component was disabled, so a stale request is not
        // applied after re-enabling.
        ResetVars();
    }

    private void ResetVars()
    {
        queuedSwitchEnemy = false;
        queuedSwitchPlayer = false;
    }

    private void Init()
    {
        for (int i = 0; i < 4; i ++)
        {
            bEnemyReskined[i] = false;
        }

        // FindGameObjectsWithTag returns only active objects, so avatars must be active when Awake
        // runs or they are left out.
        List<GameObject> players_list = GameObject.FindGameObjectsWithTag("Player").ToList();
        // The Fighter component converts to bool, so this keeps only objects that have one.
        players = players_list.FindAll(i => i.GetComponent<Fighter>()).ToArray();

        if (players.Length > 0)
        {
            // Too many fighters is only logged; the array keeps every found object.
            if (players.Length > Const.NUM_MAX_CHAMPIONS)
            {
                Debug.LogError("too many fighters (" + players.Length + "), try different layer/tag masks");
            }
        }
        else
        {
            Debug.LogError("could not find players");
        }


        List<GameObject> enemies_list = GameObject.FindGameObjectsWithTag("Enemy").ToList();
        enemies = enemies_list.FindAll(i => i.GetComponent<Fighter>()).ToArray();

        if (enemies.Length > 0)
        {
            if (enemies.Length > Const.NUM_MAX_CHAMPIONS)
            {
                Debug.LogError("too many fighters (" + enemies.Length + "), try different layer/tag masks");
            }
        }
        else
        {
            Debug.LogError("could not find enemies");
        }
    }

    private bool OnLadderEnemy()
    {
        return true;
    }

    private Const.Champion GetLadderEnemy()
    {
        // Without GlobalVars the inspector default enemy champion is used.
        if (!GlobalVars.Instance)
            return startChampionEnemy;

        int roundId = (int) GlobalVars.Instance.RoundId;

        if (roundId > GlobalVars.Instance.Ladder.Length)
        {
            Debug.LogError("no opponent found for roundId:" + roundId);
            roundId = GlobalVars.Instance.Ladder.Length - 1;
        }

        // The champion is looked up by the game's current enemy id.
        return GlobalVars.Instance.Ladder.GetChampion(Game.Instance.CurrentEnemyId);
    }

    private Material GetLadderEnemyMaterial(Fighter fighter)
    {
        // A null result tells ReskinEnemy that there is no ladder material.
        if (!GlobalVars.Instance)
            return null;

        int roundId = (int) GlobalVars.Instance.RoundId;

        if (roundId > GlobalVars.Instance.Ladder.Length-1)
        {
            Debug.LogError("no opponent found for roundId:" + roundId);
            roundId = GlobalVars.Instance.Ladder.Length - 1;
        }

        // The reskin id comes from the ladder entry for the current enemy id and is turned into a
        // material by the fighter itself.
        int reskinId = GlobalVars.Instance.Ladder.GetReskinId(Game.Instance.CurrentEnemyId);
        return fighter.GetReskinById(reskinId);
    }


    /// <summary>
    /// Needs Init to have filled the arrays. Every avatar on a side is hidden first, so exactly one
    /// per side stays active afterwards.
    /// </summary>
    public void RegisterAvatars()
    {
        if (players.Length > 0)
        {
            DeactivateAll(players);

            if (startWithRandomPlayer)
            {
                Player = ActivateRandom(players);
            }
            else
            {
                // GlobalVars, when present, supplies the selected champion;
                // startWithChampionPlayer overrides it with the inspector value.
                Const.Champion champion = GlobalVars.Instance ? GlobalVars.Instance.GetPlayerChampion() : startChampionPlayer;

                if (startWithChampionPlayer)
                {
                    champion = startChampionPlayer;    
                }
                    
                Player = ActivateByChampion(players, champion);

                // The selected material is applied only on this champion path, not after a random
                // pick.
                if(Player.GetComponent<MaterialChanger>())
                    Player.GetComponent<MaterialChanger>().ApplySelectedMaterial();
            }
        }

        if (enemies.Length > 0)
        {
            DeactivateAll(enemies);

            if (startWithRandomEnemy)
            {
                Enemy = ActivateRandom(enemies);
            }
            else if (OnLadderEnemy())
            {
                Const.Champion champion = GetLadderEnemy();
                Enemy = ActivateByChampion(enemies, champion);

                // Ladder enemies get their ladder material, or a random one the first time for
                // that enemy id.
                ReskinEnemy(Enemy);
            }
            else
            {
                if (Game.Instance.Player.toyFamily == Const.ToyFamily.SmashHeads)
                {
                    Enemy = ActivateRandomByFamily(enemies, Const.ToyFamily.TechnoTitans);
                }
                else
                {
                    Enemy = ActivateRandomByFamily(enemies, Const.ToyFamily.SmashHeads);
                }
            }
        }

        // Runs even when both arrays are empty, so the HUD is always told after registration.
        HudListener.Instance.OnCharacterChanged();
    }

    private void DeactivateAll(GameObject[] gameObjects)
    {
        for (int i = 0; i < gameObjects.Length; i++)
        {
            gameObjects[i].SetActive(false);
        }
    }

    /// <summary>
    /// Picks the first object whose champion matches; if none matches, chosenAvatar stays 0 and the
    /// first object is used.
    /// </summary>
    private Fighter ActivateByChampion(GameObject[] gameObjects, Const.Champion champion)
    {
        int chosenAvatar = 0;
        int i = 0;
        for (; i < gameObjects.Length; i++)
        {
            if (gameObjects[i].GetComponent<Fighter>().champion == champion)
            {
                chosenAvatar = i;
                break;
            }
        }

        Fighter fighter = gameObjects[chosenAvatar].GetComponent<Fighter>();
        return ActivateCharacter(fighter);
    }

    private Fighter ActivateRandomByFamily(GameObject[] gameObjects, Const.ToyFamily toyFamily)
    {
        List<GameObject> foundFamilys = new List<GameObject>();
        for (int i = 0; i < gameObjects.Length; i++)
        {
            if (gameObjects[i].GetComponent<Fighter>().toyFamily == toyFamily)
            {
                foundFamilys.Add(gameObjects[i]);
            }
        }
        // Random.Range with ints excludes the upper bound, so each matching fighter is equally
        // likely.
        int randomIndex = UnityEngine.Random.Range(0, foundFamilys.ToArray().Length);
        Fighter fighter = foundFamilys[randomIndex].GetComponent<Fighter>();
        return ActivateCharacter(fighter);
    }

    private Fighter ActivateRandom(GameObject[] gameObjects)
    {
        // The index lies in 0..Length-1 because the integer upper bound is exclusive.
        int randomIndex = UnityEngine.Random.Range(0, gameObjects.Length);
        Fighter fighter = gameObjects[randomIndex].GetComponent<Fighter>();
        return ActivateCharacter(fighter);
    }

    /// <summary>
    /// Disables bounds on the outgoing fighter, activates the next one in array order and moves it
    /// to the outgoing position. Example with four objects: index 3 becomes (3+1)%4 = 0.
    /// </summary>
    private Fighter NextAvatar(GameObject[] gameObjects, Fighter activeFighter)
    {
        Vector3 activePosition = activeFighter.gameObject.transform.position;
        activeFighter.gameObject.GetComponent<AvatarBounds>().enabled = false;
        int posInArray = GetPositionInArray(gameObjects, activeFighter.gameObject);
        posInArray = (posInArray + 1) % gameObjects.Length;

        Fighter newFighter = gameObjects[posInArray].GetComponent<Fighter>();
        ActivateCharacter(newFighter);
        newFighter.gameObject.transform.position = activePosition;

        return newFighter;
    }

    /// <summary>
    /// Mirror of NextAvatar. Example with four objects: index 0 drops to -1 and wraps to 3.
    /// </summary>
    private Fighter PrevAvatar(GameObject[] gameObjects, Fighter activeFighter)
    {
        Vector3 activePosition = activeFighter.gameObject.transform.position;
        activeFighter.gameObject.GetComponent<AvatarBounds>().enabled = false;
        int posInArray = GetPositionInArray(gameObjects, activeFighter.gameObject);
        posInArray--;
        if (posInArray < 0)
            posInArray = gameObjects.Length - 1;

        Fighter newFighter = gameObjects[posInArray].GetComponent<Fighter>();
        ActivateCharacter(newFighter);
        newFighter.gameObject.transform.position = activePosition;

        return newFighter;
    }

    /// <summary>
    /// Compares by reference; when the object is not found it logs and returns 0, so the caller
    /// then steps from the first element.
    /// </summary>
    private int GetPositionInArray(GameObject[] gameObjects, GameObject goToFind)
    {
        for (int i = 0; i < gameObjects.Length; i++)
        {
            if (gameObjects[i] == goToFind)
            {
                return i;
            }
        }
        Debug.LogError("Could Not Find (GetPositionInArray), THIS SHOULD NOT HAPPEN !!!");
        return 0;
    }

    /// <summary>
    /// Bounds are enabled on each activation, paired with the disabling done on the outgoing
    /// fighter in Next/PrevAvatar.
    /// </summary>
    private Fighter ActivateCharacter(Fighter fighter)
    {
        fighter.gameObject.SetActive(true);
        fighter.gameObject.GetComponent<AvatarBounds>().enabled = true;
        return fighter;
    }

    private void Update()
    {
        UpdateCharacterSwitch();
    }

    void TestSwitcher()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            NextPlayer();
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            PrevPlayer();

        }
        else if (Input.GetKeyDown(KeyCode.KeypadMinus))
        {
            PrevEnemy();
        }
        else if (Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            NextEnemy();
        }
    }

    /// <summary>
    /// True only when a switch is queued for that side and its current fighter is idle and not in
    /// transition, so a switch never interrupts an action or another slide.
    /// </summary>
    public bool IsReadyToSwitch(Const.CharacterType characterType)
    {
        switch (characterType)
        {
            case Const.CharacterType.Player:
                if (queuedSwitchPlayer && Player.IsIdle() && !Player.InTransition())
                {
                    return true;
                }
                break;
            case Const.CharacterType.Enemy:
                if (queuedSwitchEnemy && Enemy.IsIdle() && !Enemy.InTransition())
                {
                    return true;
                }
                break;
            default:
                Debug.LogError("unrecognized character type " + characterType);
                return false;
        }
        return false;
    }


    public void SwitchToChampion(Const.Champion champion, Const.CharacterType characterType)
    {
        // A player request for the champion already shown is ignored; enemy requests are queued
        // even for the same champion.
        if (characterType == Const.CharacterType.Player)
        {
            if (Player.champion == champion)
                return;

            queuedChampionPlayer = champion;
            queuedSwitchPlayer = true;
            // Refreshes the switcher UI right away so the queued choice shows before the swap
            // happens.
            switcher.Refresh();
        }
        else if (characterType == Const.CharacterType.Enemy)
        {
            queuedChampionEnemy = champion;
            queuedSwitchEnemy = true;
        }
    }

    private void UpdateCharacterSwitch()
    {
        // The flag is cleared before processing so the switch runs once even though this check
        // repeats every frame.
        if (IsReadyToSwitch(Const.CharacterType.Player))
        {
            queuedSwitchPlayer = false;
            OnSwitchChampions(Const.CharacterType.Player);
        }
        if (IsReadyToSwitch(Const.CharacterType.Enemy))
        {
            queuedSwitchEnemy = false;
            OnSwitchChampions(Const.CharacterType.Enemy);
        }
    }

    private void OnSwitchChampions(Const.CharacterType characterType)
    {
        switch (characterType)
        {
            case Const.CharacterType.Player:
                ProcessSwitchChampionsPlayer();
                break;
            case Const.CharacterType.Enemy:
                ProcessSwitchChampionsEnemy();
                break;
            default:
                Debug.LogError("unrecognized character type " + characterType);
                break;
        }
    }

    /// <summary>
    /// The new fighter is placed 2 units left of the outgoing player's local x. Player still refers
    /// to the old fighter when the position is read, because the reassignment comes after it.
    /// </summary>
    private void ProcessSwitchChampionsPlayer()
    {
        Player.SlideOut();
        for (int i = 0; i < players.Length; i++)
        {
            Fighter newFighter = players[i].GetComponent<Fighter>();
            if (newFighter.champion == queuedChampionPlayer)
            {
                ActivateCharacter(newFighter);
                newFighter.ResetVars(false);
                newFighter.SlideIn();

                newFighter.gameObject.transform.localPosition = new Vector3(Player.gameObject.transform.localPosition.x - 2, 0, 0);
                Player = newFighter;
                break;
            }
        }
        // After the swap the global selection, HUD, equipped special and switcher UI are updated
        // to follow the new champion.
        GlobalVars.Instance.SetSelectedTBDataByChampion(queuedChampionPlayer);
        HudListener.Instance.OnCharacterChanged();
        HudSpecialButtonListener.Instance.SelectRandomEquippedSpecial();
		switcher.Refresh();
    }

    /// <summary>
    /// The new enemy is reset, reskinned and placed 2 units right of the current player's local x,
    /// not the old enemy's, so it always lands beside the player.
    /// </summary>
    private void ProcessSwitchChampionsEnemy()
    {
        Enemy.SlideOut();
        for (int i = 0; i < enemies.Length; i++)
        {
            Fighter newFighter = enemies[i].GetComponent<Fighter>();
            if (newFighter.champion == queuedChampionEnemy)
            {
                ActivateCharacter(newFighter);
                Enemy = newFighter;
                newFighter.ResetVars(false);

                ReskinEnemy(newFighter);

                newFighter.SlideIn();

                newFighter.gameObject.transform.localPosition = new Vector3(Player.gameObject.transform.localPosition.x + 2, 0, 0);
                break;
            }
        }
        HudListener.Instance.OnCharacterChanged();
    }

    /// <summary>
    /// The ladder material wins. Without one, the first call for an enemy id picks a random reskin
    /// and marks that id, so later calls for the same id pass the null result on to
    /// MaterialChanger.
    /// </summary>
    void ReskinEnemy(Fighter fighter)
    {
        Material reskinItem = GetLadderEnemyMaterial(fighter);

        // or random at first enemy
        if (reskinItem == null && !bEnemyReskined[Game.Instance.CurrentEnemyId])
        {
            reskinItem = fighter.GetRandomReskin();
            bEnemyReskined[Game.Instance.CurrentEnemyId] = true;
        }
        
        if (fighter.GetComponent<MaterialChanger>())
            fighter.GetComponent<MaterialChanger>().ApplyMaterial(reskinItem);
    }

    /// <summary>
    /// Ignores the request while the player is busy or sliding, so quick repeated input cannot skip
    /// over several avatars.
    /// </summary>
    public void NextPlayer()
    {
        if (Player.IsIdle() && !Player.InTransition())
        {
            Player.SlideOut();
            Player = NextAvatar(players, Player);
            Player.SlideIn();
        }
    }

    public void PrevPlayer()
    {
        if(Player.IsIdle() && !Player.InTransition())
        {
            Player.SlideOut();
            Player = PrevAvatar(players, Player);
            Player.SlideIn();
        }
    }

    public void NextEnemy()
    {
        // With no enemies there is no Enemy to step from, so the request is dropped.
        if (enemies.Length == 0)
        {
            return;
        }

        if (Enemy.IsIdle() && !Enemy.InTransition())
        {
            Enemy.SlideOut();
            Enemy = NextAvatar(enemies, Enemy);
            Enemy.SlideIn();
        }
    }

    public void PrevEnemy()
    {
        if(enemies.Length==0)
        {
            return;
        }

        if (Enemy.IsIdle() && !Enemy.InTransition())
        {
            Enemy.SlideOut();
            Enemy = PrevAvatar(enemies, Enemy);
            Enemy.SlideIn();
        }
    }
}
