/*
 * Persists a merged score history and a first-connection flag as BinaryFormatter files under
 * Application.persistentDataPath, with a separate file holding a data version number. Start runs
 * LoadVersion, which wipes the data file when the version file is missing or differs, then Load,
 * and only then raises bDataLoaded for pollers. The update methods fold own and friend scores into
 * one list, keep the higher score for each match, order the list by round and then by score, and
 * rewrite the whole file each time. Loads go through a binder that limits which types the file may
 * name.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MyHistoricScore
{
    public int round;
    public int score;
}

[System.Serializable]
public class FacebookData
{
    public List<MyHistoricScore> facebookHistoricScores_me = new List<MyHistoricScore>();
    /// <summary>
    /// Holds own rows (bOwnData true) and friend rows together; after each merge it is ordered by
    /// round ascending, then by score descending within a round.
    /// </summary>
    public List<FriendScore> facebookHistoricScores_all = new List<FriendScore>();
    public bool facebookFirstConnection = false;
}

[System.Serializable]
public class FacebookVersionData
{
    public int facebookDataVersion;
}

/// <summary>
/// Limits deserialization to primitives, strings, arrays and List&lt;&gt; of allowed element types,
/// plus types from assemblies whose name starts with Assembly-CSharp. Any other type named in the
/// file throws SerializationException out of Load or LoadVersion.
/// </summary>
sealed class FacebookSaveDataBinder : SerializationBinder
{
    public override System.Type BindToType(string assemblyName, string typeName)
    {
        // GetType returns null for a name it cannot resolve, and that is rejected the same way as
        // a disallowed type.
        System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !IsAllowed(type))
        {
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
        return type;
    }

    static bool IsAllowed(System.Type type)
    {
        if (type.IsArray)
        {
            return IsAllowed(type.GetElementType());
        }
        if (type.IsPrimitive || type == typeof(string))
        {
            return true;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            return IsAllowed(type.GetGenericArguments()[0]);
        }
        // Worked cases: List<int> passes through the List branch to the primitive check, and int[]
        // passes through the array branch. A Dictionary fails every check and its assembly name
        // does not start with Assembly-CSharp, so it is rejected.
        return type.Assembly.GetName().Name.StartsWith("Assembly-CSharp");
    }
}

public class FacebookSaveData : MonoBehaviour
{
    /// <summary>
    /// Set only after both loads in Start finish; if either throws, it stays false.
    /// </summary>
    bool bDataLoaded = false;

    #region singleton implentation
    private static FacebookSaveData _instance;

    public static FacebookSaveData Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    #region MonoBehaviour implentation
    void Awake()
    {
        _instance = this;
    }
    #endregion

    #region MonoBehaviour implentation
    /// <summary>
    /// The version check must come first: a mismatch empties the data file before Load reads it, so
    /// an older layout is never deserialized into FacebookData.
    /// </summary>
    void Start()
    {
        LoadVersion();
        Load();
        bDataLoaded = true;
    }
    #endregion

    #region vars
    public FacebookData saveData = new FacebookData();
    #endregion

    /// <summary>
    /// Compared with the stored version at Start; a different value makes LoadVersion call Reset,
    /// which discards all saved scores.
    /// </summary>
    int facebookDataVersionNum = 1;

    #region methods
    public bool IsDataLoaded()
    {
        return bDataLoaded;
    }

    public void UpdateMyHistoricScore(int myRound, int myScore)
    {
        FriendScore ownScore = new FriendScore();
        // Without user info the row gets a placeholder id and name; UpdateHistoricFriendScore
        // later swaps them for the real ones.
        if (FacebookMgr.Instance.GetUserInfo() == null)
        {
            ownScore.userId = "myUserId";
            ownScore.userName = "myUserName";
        }
        else
        {
            ownScore.userId = FacebookMgr.Instance.GetUserInfo().id;
            ownScore.userName = FacebookMgr.Instance.GetUserInfo().userName;
        }
        ownScore.round = myRound;
        ownScore.score = myScore;
        ownScore.bIsFake = 0;
        ownScore.bOwnData = true;

        bool bNotFound = true;
        // If a row exists for this round, it is only raised, never lowered. bNotFound set to false
        // means "no append needed".
        for (int i = 0; i < saveData.facebookHistoricScores_all.Count; i++)
        {
            // Own rows match on round alone, not on userId, so a placeholder row and a real-id row
            // for the same round count as one.
            if (ownScore.bOwnData == saveData.facebookHistoricScores_all[i].bOwnData)
            {
                if (ownScore.round == saveData.facebookHistoricScores_all[i].round)
                {
                    if (ownScore.score > saveData.facebookHistoricScores_all[i].score)
                    {
                        saveData.facebookHistoricScores_all[i].score = ownScore.score;
                    }
                    bNotFound = false;
                    break;
                }
            }
        }
        if (bNotFound)
        {
            saveData.facebookHistoricScores_all.Add(ownScore);
        }

        // Two bubble sorts: first by score descending, then by round ascending. The second swaps
        // only on a strictly greater round, so rows with equal rounds keep their score order.
        // Example: (round 2, 50), (1, 30), (1, 70) becomes (1, 70), (2, 50), (1, 30) after the
        // first pass, then (1, 70), (1, 30), (2, 50).
        FriendScore tempScore = new FriendScore();
        for (int i = 0; i < saveData.facebookHistoricScores_all.Count; i++)
        {
            for (int j = 0; j < saveData.facebookHistoricScores_all.Count - 1; j++)
            {
                if (saveData.facebookHistoricScores_all[j].score < saveData.facebookHistoricScores_all[j + 1].score)
                {
                    tempScore = saveData.facebookHistoricScores_all[j];
                    saveData.facebookHistoricScores_all[j] = saveData.facebookHistoricScores_all[j + 1];
                    saveData.facebookHistoricScores_all[j + 1] = tempScore;
                }
            }
        }
        for (int i = 0; i < saveData.facebookHistoricScores_all.Count; i++)
        {
            for (int j = 0; j < saveData.facebookHistoricScores_all.Count - 1; j++)
            {
                if (saveData.facebookHistoricScores_all[j].round > saveData.facebookHistoricScores_all[j + 1].round)
                {
                    tempScore = saveData.facebookHistoricScores_all[j];
                    saveData.facebookHistoricScores_all[j] = saveData.facebookHistoricScores_all[j + 1];
                    saveData.facebookHistoricScores_all[j + 1] = tempScore;
                }
            }
        }
        Save();
    }

    /// <summary>
    /// Merges friend rows by userId and round, raising a stored score only when the incoming one is
    /// higher, and appends every row that has no match.
    /// </summary>
    public void UpdateHistoricFriendScore(List<FriendScore> facebookFriendScores_h)
    {
        bool bNotFound = true;
        for (int i = 0; i < facebookFriendScores_h.Count; i++)
        {
            bNotFound = true;
            for(int j = 0; j < saveData.facebookHistoricScores_all.Count; j++)
            {
                // This runs inside the scan, so a placeholder own row gets the real id before the
                // match test below and an incoming row with that id can merge into it. An empty
                // input list skips the swap entirely.
                if (saveData.facebookHistoricScores_all[j].bOwnData && saveData.facebookHistoricScores_all[j].userId == "myUserId")
                {
                    if (FacebookMgr.Instance.GetUserInfo() != null)
                    {
                        saveData.facebookHistoricScores_all[j].userId = FacebookMgr.Instance.GetUserInfo().id;
                        saveData.facebookHistoricScores_all[j].userName = FacebookMgr.Instance.GetUserInfo().userName;
                    }
                }
                if (facebookFriendScores_h[i].userId == saveData.facebookHistoricScores_all[j].userId && facebookFriendScores_h[i].round == saveData.facebookHistoricScores_all[j].round)
                {
                    if (facebookFriendScores_h[i].score > saveData.facebookHistoricScores_all[j].score)
                    {
                        saveData.facebookHistoricScores_all[j].score = facebookFriendScores_h[i].score;
                    }
                    bNotFound = false;
                    break;
                }
            }
            if (bNotFound)
            {
                // Appends the caller's object itself, so a later change made through either list
                // shows in both.
                saveData.facebookHistoricScores_all.Add(facebookFriendScores_h[i]);
            }
        }

        // Same two-pass ordering as in UpdateMyHistoricScore.
        FriendScore tempScore = new FriendScore();
        for (int i = 0; i < saveData.facebookHistoricScores_all.Count; i++)
        {
            for (int j = 0; j < saveData.facebookHistoricScores_all.Count - 1; j++)
            {
                if (saveData.facebookHistoricScores_all[j].score < saveData.facebookHistoricScores_all[j + 1].score)
                {
                    tempScore = saveData.facebookHistoricScores_all[j];
                    saveData.facebookHistoricScores_all[j] = saveData.facebookHistoricScores_all[j + 1];
                    saveData.facebookHistoricScores_all[j + 1] = tempScore;
                }
            }
        }
        for (int i = 0; i < saveData.facebookHistoricScores_all.Count; i++)
        {
            for (int j = 0; j < saveData.facebookHistoricScores_all.Count - 1; j++)
            {
                if (saveData.facebookHistoricScores_all[j].round > saveData.facebookHistoricScores_all[j + 1].round)
                {
                    tempScore = saveData.facebookHistoricScores_all[j];
                    saveData.facebookHistoricScores_all[j] = saveData.facebookHistoricScores_all[j + 1];
                    saveData.facebookHistoricScores_all[j + 1] = tempScore;
                }
            }
        }
        Save();
    }

    /// <summary>
    /// Returns the live list, not a copy; edits made by the caller are written by the next Save.
    /// </summary>
    public List<FriendScore> GetHistoricFriendsScores()
    {
        return saveData.facebookHistoricScores_all;
    }

    /// <summary>
    /// Appends every own row to the caller's list, so the argument is modified and returned, then
    /// orders it like the stored list. Calling twice with the same list adds the own rows twice.
    /// </summary>
    public List<FriendScore> GetMyHistoricScoresAndMerge(List<FriendScore> myInData)
    {
        for (int i = 0; i < saveData.facebookHistoricScores_all.Count; i++)
        {
            if (saveData.facebookHistoricScores_all[i].bOwnData)
            {
                myInData.Add(saveData.facebookHistoricScores_all[i]);
            }
        }

        FriendScore tempScore = new FriendScore();
        for (int i = 0; i < myInData.Count; i++)
        {
            for (int j = 0; j < myInData.Count - 1; j++)
            {
                if (myInData[j].score < myInData[j + 1].score)
                {
                    tempScore = myInData[j];
                    myInData[j] = myInData[j + 1];
                    myInData[j + 1] = tempScore;
                }
            }
        }
        for (int i = 0; i < myInData.Count; i++)
        {
            for (int j = 0; j < myInData.Count - 1; j++)
            {
                if (myInData[j].round > myInData[j + 1].round)
                {
                    tempScore = myInData[j];
                    myInData[j] = myInData[j + 1];
                    myInData[j + 1] = tempScore;
                }
            }
        }

        return myInData;
    }

    public bool GetFacebookFirstConnection()
    {
        return saveData.facebookFirstConnection;
    }

    public void SetFacebookFirstConnection(bool myValue)
    {
        saveData.facebookFirstConnection = myValue;
        Save();
    }

    /// <summary>
    /// File.Create truncates any existing file. An exception during Serialize leaves the file
    /// partial.
    /// </summary>
    public void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // The new FacebookData shares saveData's lists rather than copying them.
        FacebookData data = new FacebookData();
        data.facebookHistoricScores_me = saveData.facebookHistoricScores_me;
        data.facebookHistoricScores_all = saveData.facebookHistoricScores_all;
        data.facebookFirstConnection = saveData.facebookFirstConnection;
        using (FileStream file = File.Create(Application.persistentDataPath + "/facebookData.bot"))
        {
            bf.Serialize(file, data);
        }
    }

    public void Load()
    {
        // With no file, saveData keeps whatever it already holds.
        if (File.Exists(Application.persistentDataPath + "/facebookData.bot"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new FacebookSaveDataBinder();
            FacebookData data;
            using (FileStream file = File.Open(Application.persistentDataPath + "/facebookData.bot", FileMode.Open))
            {
                data = (FacebookData)bf.Deserialize(file);
            }

            // Replaces the list references, so lists obtained earlier from
            // GetHistoricFriendsScores no longer follow the saved data.
            saveData.facebookHistoricScores_me = data.facebookHistoricScores_me;
            saveData.facebookHistoricScores_all = data.facebookHistoricScores_all;
            saveData.facebookFirstConnection = data.facebookFirstConnection;
        }
    }

    public void Reset()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FacebookData data = new FacebookData();

        // saveData now points at fresh empty lists, and the same empty data is then written,
        // truncating the file.
        saveData.facebookHistoricScores_me = data.facebookHistoricScores_me;
        saveData.facebookHistoricScores_all = data.facebookHistoricScores_all;
        saveData.facebookFirstConnection = data.facebookFirstConnection;
        using (FileStream file = File.Create(Application.persistentDataPath + "/facebookData.bot"))
        {
            bf.Serialize(file, data);
        }
    }

    public void SaveVersion()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FacebookVersionData data = new FacebookVersionData();
        data.facebookDataVersion = facebookDataVersionNum; //INCREMENT THIS VALUE IF U R CHANGING THE DATA STRUCTURE!!!!!!!!!!
        using (FileStream file = File.Create(Application.persistentDataPath + "/facebookDataVersion.bot"))
        {
            bf.Serialize(file, data);
        }
    }

    public void LoadVersion()
    {
        // A missing version file counts as a mismatch. Reset runs before SaveVersion, so the data
        // file is already empty when the version file records the current number.
        bool bFileFound = File.Exists(Application.persistentDataPath + "/facebookDataVersion.bot");
        if (!bFileFound)
        {
            Reset();
            SaveVersion();
        }
        else
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new FacebookSaveDataBinder();
            FacebookVersionData data;
            using (FileStream file = File.Open(Application.persistentDataPath + "/facebookDataVersion.bot", FileMode.Open))
            {
                // Uses the same binder; a corrupt file throws here before any reset, and Start
                // then never sets bDataLoaded.
                data = (FacebookVersionData)bf.Deserialize(file);
            }

            if (data.facebookDataVersion != facebookDataVersionNum)
            {
                Reset();
                SaveVersion();
            }
        }


    }
    #endregion

}
