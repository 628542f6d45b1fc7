/*
 * Keeps the game's Facebook state in one singleton that survives scene loads. It passes login,
 * logout, score and friend callbacks from FacebookSNS on to FacebookMenuListener, and builds two
 * score lists from friends' results. Scores are posted with the round packed into their high bits,
 * unpacked when they come back, and merged with history saved by FacebookSaveData. The
 * progression-map list holds up to four entries per round and the full leaderboard up to six;
 * random fake players, created when user info arrives, fill the free slots and are kept across
 * refreshes. Profile picture URLs are then fetched one user at a time, and each callback starts
 * the next request.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Security.Cryptography;

public class FacebookMgr : MonoBehaviour
{
    /// <summary>
    /// Last score handed in by CacheMyLastScore or PostScoreOnFacebook; -1 means none yet and is
    /// restored on logout.
    /// </summary>
    int lastScore = -1;

    /// <summary>
    /// Caps how many leading entries of each friend list RandomizeFriendInviteList and
    /// RandomizeFriendHelpList shuffle.
    /// </summary>
    int maxFriendRequest = 50;

    /// <summary>
    /// Set from the SSO status check. It decides whether the login callback reports to
    /// CheckFacebookInitOnMenuListener or to the generic login handler, and whether friends are
    /// fetched when user info arrives.
    /// </summary>
    bool bIsPreFacebookLogin;
    /// <summary>
    /// True only after a successful Login callback; score fetches, the actual score post, friend
    /// retrieval and picture requests all return early while it is false.
    /// </summary>
    bool bIsFacebookLogin;
    FacebookUserInfo userInfo;
    public List<FacebookUserInfo> friendsToInviteList;
    public List<FacebookUserInfo> friendsToHelpList;
    public List<FacebookAppRequest> enqueueFacebookRequests;

    /// <summary>
    /// Counts the one-second retries GetScoresFromFacebook makes while user info is still missing.
    /// </summary>
    int getScoresCount;
    /// <summary>
    /// When true, each successful score callback redraws the faces on the progression map.
    /// </summary>
    public bool bCanDrawProfilePics;
    /// <summary>
    /// Number of picture requests started since the last score callback; capped at 5000 unless the
    /// limit is ignored.
    /// </summary>
    int maxTimesRetrievingFacebookPic;

    /// <summary>
    /// Map nodes searched by round when faces are drawn; each node holds its own face object.
    /// </summary>
    public List<EventSelectNode> mapNodes = new List<EventSelectNode>();

    /// <summary>
    /// One entry per distinct user id whose picture URL is wanted; an entry whose URL is still
    /// empty is a user not yet requested.
    /// </summary>
    public List<FriendUrlPic> friendsUrlPicList = new List<FriendUrlPic>();

    /// <summary>
    /// Friends' scores from the latest fetch with round and score unpacked, later merged with my
    /// own historic scores.
    /// </summary>
    public List<FriendScore> facebookScores_cloud;
    /// <summary>
    /// History returned by FacebookSaveData after the latest cloud scores are stored; the full
    /// leaderboard is grouped from it.
    /// </summary>
    public List<FriendScore> facebookScores_historic;

    /// <summary>
    /// Entries shown as faces on the progression map, at most four per round, sorted by round and
    /// then by descending score.
    /// </summary>
    public List<FriendScore> facebookScores_progMap = new List<FriendScore>();
    /// <summary>
    /// Leaderboard entries, at most six per round, in the same order; both lists keep their fake
    /// entries across refreshes.
    /// </summary>
    public List<FriendScore> facebookScores_fullLB = new List<FriendScore>();

    /// <summary>
    /// Work lists the score callback fills before they replace facebookScores_progMap and
    /// facebookScores_fullLB.
    /// </summary>
    public List<FriendScore> tmpFacebookScores_progMap;
    public List<FriendScore> tmpFacebookScores_fullLB;

    /// <summary>
    /// Group being filled while the historic list is split by round.
    /// </summary>
    FriendScoresByRounds tmpFBScores_byRound;
    List<FriendScoresByRounds> tmpFBScores_fullLB_byRound;

    /// <summary>
    /// Set in Awake, so Instance returns whichever instance ran Awake last.
    /// </summary>
    private static FacebookMgr _instance;
    public static FacebookMgr Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Keeps the manager and its lists alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    public void AskForFacebookLoginStatus()
    {
        // The answer comes back through CallBackFacebookStatusArrived.
        FacebookSNS.Instance().DetectSSOLoginStatus();
    }

    /// <summary>
    /// CallBackFacebookStatusArrived
    /// </summary>
    /// <param name="loggedIn">If set to <c>true</c> logged in.</param>
    /// <param name="errorCode">Error code.</param>
    /// <param name="subErrorCode">Sub error code.</param>
    /// <param name="errorMessage">Error message.</param>
    public void CallBackFacebookStatusArrived(bool loggedIn, int errorCode, int subErrorCode, string errorMessage)
    {
        bIsPreFacebookLogin = loggedIn;
        // An existing session goes straight on to Login, whose callback reports through
        // CheckFacebookInitOnMenuListener; otherwise the menu is told right away with the current
        // login flag.
        if (loggedIn)
        {
            FacebookSNS.Instance().Login();
        }
        else
        {
            FacebookMenuListener.Instance.CheckFacebookInitOnMenuListener(bIsFacebookLogin);
        }
    }

    public void CallBackUserInfoArrived(FacebookUserInfo myUserInfo)
    {
        // The fake progression-map entries are taken from the fake full leaderboard by index, so
        // the full leaderboard has to be built first. Both start empty, so a second arrival does
        // not stack new fakes on the old ones.
        facebookScores_fullLB.Clear();
        facebookScores_progMap.Clear();
        CreateFakeScores_fullLB();
        CreateFakeScores_progMap();

        userInfo = myUserInfo;

        // Friends are fetched here only when the SSO check found a session;
        // RetrieveFriendsAndFillListBackEnd also needs the Login callback to have succeeded.
        if (bIsPreFacebookLogin)
        {
            RetrieveFriendsAndFillListBackEnd();
        }
    }

    //-----------------------------------------------------
    // UserInfo methods
    //-----------------------------------------------------

    public FacebookUserInfo GetUserInfo()
    {
        return userInfo;
    }

    /// <summary>
    /// Returns an empty string when no user info has arrived or after logout.
    /// </summary>
    public string GetUserId()
    {
        if (userInfo == null)
        {
            return string.Empty;
        }
        else
        {
            return userInfo.id;
        }

    }

    /// <summary>
    /// FACEBOOK METHODS
    /// </summary>

    public bool GetFacebookLoginStatus()
    {
        return bIsFacebookLogin;
    }

    public void CallLoginOnFacebook()
    {
        FacebookSNS.Instance().Login();
    }

    /// <summary>
    /// Stores the outcome, then reports to the menu through the SSO path or the manual-login path,
    /// depending on how the login began.
    /// </summary>
    public void CallBackLoginOnFacebook(bool bSuccess, string myError = "none")
    {
        bIsFacebookLogin = bSuccess;

        if (bIsPreFacebookLogin)
        {
            FacebookMenuListener.Instance.CheckFacebookInitOnMenuListener(bIsFacebookLogin);
        }
        else
        {
            FacebookMenuListener.Instance.OnFacebookLoginGenericCallback(bSuccess);
        }
    }

    public void CallLogoutOnFacebook()
    {
        FacebookSNS.Instance().Logout();
    }

    /// <summary>
    /// Clears every per-session flag and counter; score lists, picture URLs and queued requests are
    /// left as they are.
    /// </summary>
    public void CallBackLogoutFacebook()
    {
        bIsPreFacebookLogin = false;
        bIsFacebookLogin = false;
        userInfo = null;

        getScoresCount = 0;
        bCanDrawProfilePics = false;
        maxTimesRetrievingFacebookPic = 0;
        lastScore = -1;

        FacebookMenuListener.Instance.OnFacebookLogoutCallback();
    }


    //-----------------------------------------------------
    // FacebookMgr
    //-----------------------------------------------------
    public void CacheMyLastScore(int myScore)
    {
        lastScore = myScore;
    }

    public void PostScoreOnFacebook(int myRound, int myScore)
    {
        // The score is cached for display even when the round is invalid or the user is logged
        // out.
        lastScore = myScore;

        if (myRound <= 0)
        {
            return;
        }

        // History is saved locally before the login check, so scores made while logged out are
        // still recorded.
        FacebookSaveData.Instance.UpdateMyHistoricScore(myRound, myScore);

        // Post my score masked with the round number (so we won't
        // lose which level correspond to each score)

        // Masking a little score with a round
        MaskScore tmpMaskScore;
        tmpMaskScore.round = myRound;
        tmpMaskScore.score = myScore;
        // Packs the round above bit 20. For example, round 3 and score 12345 give 3 × 1048576 +
        // 12345 = 3158073.
        int maskedScore = MaskLeadeboardScore(tmpMaskScore);

        if (!GetFacebookLoginStatus())
        {
            return;
        }

        FacebookSNS.Instance().PostScore(maskedScore);
    }

    public int GetLastScore()
    {
        return lastScore;
    }

    public void OnPostScoreOnFacebookCallback()
    {
    }

    //-----------------------------------------------------
    // Acquire the friend scores from facebook
    //-----------------------------------------------------
    public void GetScoresFromFacebook()
    {
        if (!GetFacebookLoginStatus())
        {
            return;
        }

        // Without user info the callback cannot recognise my own score, so the fetch is tried
        // again a second later.
        if (userInfo == null)
        {
            StartCoroutine(GetScoresFromFacebookReCheck());
            return;
        }

        // Resets the retry count once the request can go out.
        getScoresCount = 0;

        FacebookSNS.Instance().GetScores();
    }

    /// <summary>
    /// Each run waits one second and calls GetScoresFromFacebook again. After five retries the
    /// count passes 5, is reset, and retrying stops until the next outside call.
    /// </summary>
    IEnumerator GetScoresFromFacebookReCheck()
    {
        yield return new WaitForSeconds(1.0f);
        getScoresCount++;
        if (getScoresCount <= 5)
        {
            GetScoresFromFacebook();
        }
        else
        {
            getScoresCount = 0;
        }
    }

    /// <summary>
    /// Removes real-friend entries from both display lists and leaves the fakes (bIsFake non-zero)
    /// for padding. It walks backwards so that RemoveAt does not skip the element after a removed
    /// one.
    /// </summary>
    void CleanNonFakeFacebookScores()
    {
        if (facebookScores_progMap.Count > 0)
        {
            for (int i = facebookScores_progMap.Count - 1; i >= 0; i--)
            {
                if (facebookScores_progMap[i].bIsFake == 0)
                {
                    facebookScores_progMap.RemoveAt(i);
                }
            }
        }

        if (facebookScores_fullLB.Count > 0)
        {
            for (int i = facebookScores_fullLB.Count - 1; i >= 0; i--)
            {
                if (facebookScores_fullLB[i].bIsFake == 0)
                {
                    facebookScores_fullLB.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds both display lists from a successful fetch. It unpacks each score, marks my own
    /// entry, stores and reloads history, picks real entries per round, pads each round with fakes
    /// up to its cap and sorts, then starts picture retrieval and redraws faces. A failed fetch
    /// changes nothing; a null list skips the rebuild but still restarts picture retrieval.
    /// </summary>
    public void OnGetScoreFromFacebookCallback(List<FacebookScoreInfo> myFacebookScores, bool bSuccess, string error = "")
    {
        if (!bSuccess)
        {
            return;
        }

        if (myFacebookScores != null)
        {// Just First time should be null

            facebookScores_historic = new List<FriendScore>();
            facebookScores_cloud = new List<FriendScore>();

            // Filling Up LeaderBoard HISTORIC

            for (int i = 0; i < myFacebookScores.Count; i++)
            {
                // Reverses MaskLeadeboardScore, splitting the raw value into round and score.
                MaskScore myScore = UnMaskLeadeboardScore(myFacebookScores[i].score);

                FriendScore tmpFriendScore = new FriendScore();
                tmpFriendScore.bIsFake = 0;
                tmpFriendScore.userId = myFacebookScores[i].userId;
                tmpFriendScore.userName = myFacebookScores[i].userName;
                tmpFriendScore.score = myScore.score;
                tmpFriendScore.round = myScore.round;

                // Marks my own entry; both selections below depend on this flag.
                if (GetUserId() == myFacebookScores[i].userId)
                {
                    tmpFriendScore.bOwnData = true;
                }

                // Each scorer is registered once for a profile picture.
                UpdateFriendsUrlPicList(tmpFriendScore.userId);
                facebookScores_cloud.Add(tmpFriendScore);
            }

            FacebookSaveData.Instance.UpdateHistoricFriendScore(facebookScores_cloud);
            facebookScores_historic = FacebookSaveData.Instance.GetHistoricFriendsScores();

            #region FILL FULL LEADERBOARD & MAP PROGRESSION

            // Per-round caps: four faces on the map, six rows on the leaderboard.
            int listNumProg = 4;
            int listNumFull = 6;

            // -------------------- HASH OF MAX ELEMENTS IN EACH GROUP
            int[] insertedFBScoresProg = new int[512];
            int[] insertedFBScoresFull = new int[512];

            // -------------------- PREPARE PROGRESSION MAP LIST
            tmpFacebookScores_progMap = new List<FriendScore>();

            // -------------------- PREPARE FULL LEADER BOARD LIST
            tmpFacebookScores_fullLB = new List<FriendScore>();

            // ---------------------------------------------------------
            CleanNonFakeFacebookScores();
            // CleanNonFakeFacebookScores has just left only fakes in both lists; my own historic
            // scores are merged into the cloud list before selection.
            facebookScores_cloud = FacebookSaveData.Instance.GetMyHistoricScoresAndMerge(facebookScores_cloud);
            for (int i = 0; i < facebookScores_cloud.Count; i++)
            {
                FriendScore fs = facebookScores_cloud[i];

                // Insert friend into the right round
                int itemRound = fs.round;
                // Real entries are taken in list order until the round has four.
                if (insertedFBScoresProg[itemRound] < listNumProg)
                {
                    // Check if i own the data
                    int totalRounds = (int)GlobalVars.Instance.ReachedRoundId - Const.TutorialNodesCount;
                    bool bOk = true;
                    if (fs.bOwnData)
                    {
                        if (totalRounds != itemRound)
                        {
                            bOk = false;
                        }
                    }

                    if (bOk)
                    {
                        tmpFacebookScores_progMap.Add(fs);
                        insertedFBScoresProg[itemRound]++;
                    }
                }
            }

            // Splits the historic list into FriendScoresByRounds groups. Consecutive entries with
            // the same round form one group, and each entry gets a 1-based rankPos in its order
            // within the group.
            tmpFBScores_byRound = null;
            tmpFBScores_fullLB_byRound = new List<FacebookMgr.FriendScoresByRounds>();
            int auxCurrentRound = -1;
            int auxCurrentRankPos = 1;
            for (int i = 0; i < facebookScores_historic.Count; i++)
            {
                FriendScore fs = facebookScores_historic[i];

                int itemRound = fs.round;
                // A change of round closes the current group, tags it with its round number, and
                // starts a new one with ranks from 1.
                if (auxCurrentRound != itemRound)
                {
                    if (tmpFBScores_byRound != null)
                    {
                        tmpFBScores_byRound.roundNum = auxCurrentRound;

                        tmpFBScores_fullLB_byRound.Add(tmpFBScores_byRound);
                    }

                    auxCurrentRound = itemRound;
                    tmpFBScores_byRound = null;
                    tmpFBScores_byRound = new FriendScoresByRounds();
                    auxCurrentRankPos = 1;
                }

                fs.rankPos = auxCurrentRankPos;
                tmpFBScores_byRound.Add(fs);
                auxCurrentRankPos++;
            }
            // Closes the last group, since the loop ends without a round change to close it.
            if (tmpFBScores_byRound != null)
            {
                tmpFBScores_byRound.roundNum = auxCurrentRound;
                tmpFBScores_fullLB_byRound.Add(tmpFBScores_byRound);
            }

            // Process byRound list to add to facebookScores_fullLB
            auxCurrentRound = -1;
            int groupCountNum = 0;
            int myDataIdx = 0;
            for (int i = 0; i < tmpFBScores_fullLB_byRound.Count; i++)
            {
                auxCurrentRound = tmpFBScores_fullLB_byRound[i].roundNum;
                groupCountNum = tmpFBScores_fullLB_byRound[i].Count;
                myDataIdx     = RetrieveMyRankPos(tmpFBScores_fullLB_byRound[i]);

                if (groupCountNum <= 6)
                {
                    for (int j = 0; j < groupCountNum; j++)
                    {
                        FriendScore fs = tmpFBScores_fullLB_byRound[i][j];
                        tmpFacebookScores_fullLB.Add(fs);

                        insertedFBScoresFull[auxCurrentRound]++;

                        UpdateFriendsUrlPicList(fs.userId);
                    }
                }
                else if ( groupCountNum > 6 && myDataIdx <=6 )
                {
                    for (int j = 0; j < 6; j++)
                    {
                        FriendScore fs = tmpFBScores_fullLB_byRound[i][j];
                        tmpFacebookScores_fullLB.Add(fs);

                        insertedFBScoresFull[auxCurrentRound]++;

                        UpdateFriendsUrlPicList(fs.userId);
                    }
                }
                else if (groupCountNum > 6 && myDataIdx == groupCountNum)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        FriendScore fs = tmpFBScores_fullLB_byRound[i][j];
                        tmpFacebookScores_fullLB.Add(fs);

                        insertedFBScoresFull[auxCurrentRound]++;

                        UpdateFriendsUrlPicList(fs.userId);
                    }

                    int startCopy2 = groupCountNum - 3;

                    for (int j = startCopy2; j < groupCountNum; j++)
                    {
                        FriendScore fs = tmpFBScores_fullLB_byRound[i][j];
                        tmpFacebookScores_fullLB.Add(fs);

                        insertedFBScoresFull[auxCurrentRound]++;

                        UpdateFriendsUrlPicList(fs.userId);
                    }

                }
                else if ( groupCountNum > 6 && myDataIdx < groupCountNum )
                {
                    for (int j = 0; j < 3; j++)
                    {
                        FriendScore fs = tmpFBScores_fullLB_byRound[i][j];
                        tmpFacebookScores_fullLB.Add(fs);

                        insertedFBScoresFull[auxCurrentRound]++;

                        UpdateFriendsUrlPicList(fs.userId);
                    }

                    // My rank is 1-based, so indices myDataIdx - 2 and myDataIdx - 1 are the row
                    // above me and mine. With ten rows and me eighth, ranks 1-3, 7 and 8 go in,
                    // five rows in all.
                    int startCopy2 = myDataIdx - 2;
                    int endCopy2 = myDataIdx;

                    for (int j = startCopy2; j < endCopy2; j++)
                    {
                        FriendScore fs = tmpFBScores_fullLB_byRound[i][j];
                        tmpFacebookScores_fullLB.Add(fs);

                        insertedFBScoresFull[auxCurrentRound]++;

                        UpdateFriendsUrlPicList(fs.userId);
                    }

                }
            }

            // Filling up progression list with listNumProg faces or prog one without faces
            for (int i = 0; i < facebookScores_progMap.Count; i++)
            {
                // Fakes fill each round's remaining map slots up to four, in their sorted order;
                // negative rounds are skipped because they cannot index the counters.
                if (facebookScores_progMap[i].round < 0)
                {
                    continue;
                }

                if (insertedFBScoresProg[facebookScores_progMap[i].round]== listNumProg)
                {
                    continue;
                }

                insertedFBScoresProg[facebookScores_progMap[i].round]++;
                tmpFacebookScores_progMap.Add(facebookScores_progMap[i]);
            }

            facebookScores_progMap = null;
            facebookScores_progMap = tmpFacebookScores_progMap;
            // Sorting groups the list by round with the highest score first, so the four faces
            // drawn per round are its top scorers.
            facebookScores_progMap = SortFriendScoreList(facebookScores_progMap);

            // Filling up Leader Board with listNumFull faces or prog one without faces
            for (int i = 0; i < facebookScores_fullLB.Count; i++)
            {
                // The same padding for the leaderboard, up to six rows per round.
                if (facebookScores_fullLB[i].round < 0)
                {
                    continue;
                }

                if (insertedFBScoresFull[facebookScores_fullLB[i].round] == listNumFull)
                {
                    continue;
                }

                insertedFBScoresFull[facebookScores_fullLB[i].round]++;
                tmpFacebookScores_fullLB.Add(facebookScores_fullLB[i]);
            }

            facebookScores_fullLB = null;
            facebookScores_fullLB = tmpFacebookScores_fullLB;
            facebookScores_fullLB = SortFriendScoreList(facebookScores_fullLB);

            #endregion
        }

        // Picture retrieval restarts with a fresh request budget.
        maxTimesRetrievingFacebookPic = 0;
        UpdateProfilePicturesURLFromFacebook();

        if (bCanDrawProfilePics)
        {
            DrawFacebookFacesOnProgressionMap();
        }
    }

    int RetrieveMyRankPos(List<FriendScore> myFriendScoreList)
    {
        for (int i = 0; i<myFriendScoreList.Count; i++)
        {
            if (myFriendScoreList[i].bOwnData)
            {
                return i+1;
            }
        }

        return 0;
    }

    /// <summary>
    /// Looks the id up in the help list, then the invite list, then my own info, and returns an
    /// empty string when none match.
    /// </summary>
    public string GetFullNameFromUserId(string myUserId)
    {
        string myName = string.Empty;
        if (friendsToHelpList != null)
        {
            for (int i = 0; i < friendsToHelpList.Count; i++)
            {
                if (myUserId == friendsToHelpList[i].id)
                {
                    myName = friendsToHelpList[i].firstName + " " + friendsToHelpList[i].lastName;
                    return myName;
                }
            }
        }

        if (friendsToInviteList != null)
        {
            for (int i = 0; i < friendsToInviteList.Count; i++)
            {
                if (myUserId == friendsToInviteList[i].id)
                {
                    myName = friendsToInviteList[i].firstName + " " + friendsToInviteList[i].lastName;
                    return myName;
                }
            }
        }

        if (GetUserInfo() != null)
        {
            if (GetUserInfo().id == myUserId)
            {
                myName = GetUserInfo().firstName + " " + GetUserInfo().lastName;
                return myName;
            }
        }

        return myName;
    }

    /// <summary>
    /// Adds a URL slot for the user unless one exists, so a user appears once however often they
    /// score.
    /// </summary>
    public void UpdateFriendsUrlPicList(string userId)
    {
        for (int i = 0; i < friendsUrlPicList.Count; i++)
        {
            if (friendsUrlPicList[i].userId == userId)
            {
                return;
            }
        }

        FriendUrlPic tmpFriendUrl = new FriendUrlPic();
        tmpFriendUrl.userId = userId;
        friendsUrlPicList.Add(tmpFriendUrl);
    }

    /// <summary>
    /// Starts a request for the first user still without a URL and returns.
    /// OnProfilePicturesURLFromFacebookCallBack fills that URL and calls back here, so the list is
    /// walked one request at a time. Each start counts toward the 5000 cap unless bIgnoreLimit is
    /// set, and nothing happens while logged out.
    /// </summary>
    public void UpdateProfilePicturesURLFromFacebook(bool bIgnoreLimit = false)
    {
        if (!bIsFacebookLogin)
        {
            return;
        }

        for (int i = 0; i < friendsUrlPicList.Count; i++)
        {
            if (friendsUrlPicList[i].userPicUrl == string.Empty)
            {
                if (!bIgnoreLimit)
                {// Limit the number of retrievals
                    if (maxTimesRetrievingFacebookPic >= 5000)
                    {
                        return;
                    }
                    maxTimesRetrievingFacebookPic++;
                }

                StartCoroutine(GetNextUserProfilePicture(friendsUrlPicList[i].userId));
                return;
            }
        }
    }

    IEnumerator GetNextUserProfilePicture(string myUserId)
    {
        // A short wait comes before asking for a 128 by 128 picture; the URL arrives through
        // OnProfilePicturesURLFromFacebookCallBack.
        yield return new WaitForSeconds(0.01f);
        FacebookSNS.Instance().GetUserProfilePicture(myUserId, 128, 128);
    }

    /// <summary>
    /// An id not in the list ends the chain, because the next request starts only on a match.
    /// </summary>
    public void OnProfilePicturesURLFromFacebookCallBack(string userId, string urlPic)
    {
        for (int i = 0; i < friendsUrlPicList.Count; i++)
        {
            if (userId == friendsUrlPicList[i].userId)
            {
                friendsUrlPicList[i].userPicUrl = urlPic;
                UpdateProfilePicturesURLFromFacebook();
                return;
            }
        }
    }

    /// <summary>
    /// Returns a random score from the round's range in FacebookRandomUsers; rounds above 99 use
    /// row 99, and the int Random.Range excludes the upper bound.
    /// </summary>
    int PickFakeScore(int myRound)
    {
        int score = -1;

        if (myRound > 99)
        {
            myRound = 99;
        }

        score = UnityEngine.Random.Range(FacebookRandomUsers.Instance._facebookScoreRanges[myRound, 0],
                                          FacebookRandomUsers.Instance._facebookScoreRanges[myRound, 1]);

        return score;
    }

    /// <summary>
    /// Creates six fakes per round for rounds 0 to totalRounds - 1, then sorts them. After sorting,
    /// round r's fakes sit at indices 6r to 6r + 5 with the highest score first, which
    /// CreateFakeScores_progMap depends on.
    /// </summary>
    void CreateFakeScores_fullLB()
    {
        int totalRounds = OpponentLadder.Instance.Length - Const.TutorialNodesCount - 1;
        int[] tmpListNum = new int[6];

        for (int roundNum = 0; roundNum < totalRounds; roundNum++)
        {
            for (int j = 0; j < 6; j++)
            {
                // Slot j draws a name row from 10j to 10j + 9, so the six fakes of a round never
                // share a row.
                tmpListNum[j] = UnityEngine.Random.Range( (j*10), (j*10) + 10 );

                FriendScore tmpFriendScore = new FriendScore();
                tmpFriendScore.bIsFake = 1;
                tmpFriendScore.userId = FacebookRandomUsers.Instance._facebookNames[tmpListNum[j], 1];
                tmpFriendScore.userName = FacebookRandomUsers.Instance._facebookNames[tmpListNum[j], 0];
                tmpFriendScore.round = roundNum;
                tmpFriendScore.score = PickFakeScore(roundNum);
                facebookScores_fullLB.Add(tmpFriendScore);
            }
        }

        facebookScores_fullLB = SortFriendScoreList(facebookScores_fullLB);
    }

    /// <summary>
    /// Places _facebookNamesNum fakes on random rounds from 1 to maxRound - 1, at most four per
    /// round, each copying the round's next-highest fake from the full leaderboard. A round that
    /// already holds four repeats the iteration, so the name count must not exceed four times
    /// maxRound - 1.
    /// </summary>
    void CreateFakeScores_progMap()
    {
        int minRound = 1; // Skip Tutorial
        int maxRound = OpponentLadder.Instance.Length - Const.TutorialNodesCount - 1;

        int totalFakeFacesPerRound = FacebookRandomUsers.Instance._facebookNamesNum;

        int[] roundFaceCount = new int[maxRound];

        for (int i = 0; i < totalFakeFacesPerRound; i++)
        {
            int randomRoundNum = UnityEngine.Random.Range(minRound, maxRound);

            if (roundFaceCount[randomRoundNum] == 4)
            {// 4 faces per round
                i--;
                continue;
            }

            // For example, the third pick for round 2 takes index 2 × 6 + 2 = 14, which is round
            // 2's third-highest fake.
            int actualIdx = (randomRoundNum * 6) + roundFaceCount[randomRoundNum];
            FriendScore tmpFriendScore = facebookScores_fullLB[actualIdx];
            facebookScores_progMap.Add(tmpFriendScore);
            roundFaceCount[randomRoundNum]++;
        }

        facebookScores_progMap = SortFriendScoreList(facebookScores_progMap);
    }

    /// <summary>
    /// Bubble-sorts in place and returns the same list: first by descending score, then in a second
    /// pass by ascending round. The second pass swaps only on a strictly greater round, so the
    /// score order holds within each round.
    /// </summary>
    List<FriendScore> SortFriendScoreList(List<FriendScore> myFriendScoreList)
    {
        FriendScore tmp = new FriendScore();
        for (int i = 0; i < myFriendScoreList.Count; i++)
        {
            for (int j = 0; j < myFriendScoreList.Count - 1; j++)
            {
                if (myFriendScoreList[j].score < myFriendScoreList[j + 1].score)
                {// Order by score
                    tmp = myFriendScoreList[j];
                    myFriendScoreList[j] = myFriendScoreList[j + 1];
                    myFriendScoreList[j + 1] = tmp;
                }
            }
        }

        for (int i = 0; i < myFriendScoreList.Count; i++)
        {
            for (int j = 0; j < myFriendScoreList.Count - 1; j++)
            {
                if (myFriendScoreList[j].round > myFriendScoreList[j + 1].round)
                {// Order by round
                    tmp = myFriendScoreList[j];
                    myFriendScoreList[j] = myFriendScoreList[j + 1];
                    myFriendScoreList[j + 1] = tmp;
                }
            }
        }

        return myFriendScoreList;
    }

    /// <summary>
    /// A zero iterarions covers the whole list; larger values are clamped to its size.
    /// </summary>
    void DumpFacebookScoresByList(List<FriendScore> myFriendScoreList, string myMessage, int iterarions = 0)
    {   
        int totalIterat = myFriendScoreList.Count;
        if (iterarions != 0)
        {
            totalIterat = iterarions;
            if (totalIterat > myFriendScoreList.Count)
            {
                totalIterat = myFriendScoreList.Count;
            }
        }
    }

    /// <summary>
    /// Hides each node's face object without destroying it, so the next draw can reuse it.
    /// </summary>
    public void CleanAllFacesOnProgressionMap()
    {
        for (int i = 0; i < mapNodes.Count; i++)
        {
            GameObject tmpGO = mapNodes[i].GetFaceFriendsNodeRef();
            if (tmpGO != null)
            {
                tmpGO.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows up to four faces per round, taken in list order. Round r belongs to the node whose
    /// nodeId equals r + TutorialNodesCount - 1. A node gets its face object the first time it is
    /// needed, placed at local position (85, -20).
    /// </summary>
    public void DrawFacebookFacesOnProgressionMap()
    {
        CleanAllFacesOnProgressionMap();
        GameObject faceGO = FacebookMenuListener.Instance.FacebookFriendsNodeRef;

        int[] mapFriendCount = new int[512];

        for (int i = 0; i < facebookScores_progMap.Count; i++)
        {
            // Rounds must lie in 0 to 511 to index this counter.
            if (mapFriendCount[facebookScores_progMap[i].round] == 4)
            {
                continue;
            }

            for (int j = 0; j < mapNodes.Count; j++)
            {
                if (mapNodes[j].nodeId - Const.TutorialNodesCount + 1 == facebookScores_progMap[i].round)
                {
                    if (mapNodes[j].GetFaceFriendsNodeRef() == null)
                    {
                        var go = Instantiate(faceGO) as GameObject;
                        mapNodes[j].SetFaceFriendsNodeRef(go);
                        go.transform.parent = mapNodes[j].transform;

                        Vector3 myPos = Vector3.zero;
                        myPos.x = 85f;
                        myPos.y = -20f;
                        go.transform.localPosition = myPos;
                        go.transform.localScale = Vector3.one;
                    }

                    // Show Face On
                    GameObject tmpGO = mapNodes[j].GetFaceFriendsNodeRef();
                    tmpGO.SetActive(true);
                    FacebookFriendsNodeController nodeController = tmpGO.GetComponent<FacebookFriendsNodeController>();
                    nodeController.nodeIdRef = mapNodes[j].gameObject;

                    // The round's face count picks the slot, and later slots are hidden so faces
                    // left from a previous draw disappear.
                    int tmpFriendNum = mapFriendCount[facebookScores_progMap[i].round];
                    // The slot is switched off before the new user id is set and back on
                    // afterwards.
                    nodeController.friends[tmpFriendNum].SetActive(false);
                    FacebookFriendRetrievePic retrievePic = nodeController.friendsTex[tmpFriendNum].GetComponent<FacebookFriendRetrievePic>();

                    string myUserId = facebookScores_progMap[i].userId;
                    int myUserIdIsFake = facebookScores_progMap[i].bIsFake;
                    retrievePic.OnUserIdSetted(myUserId, myUserIdIsFake);
                    nodeController.friends[tmpFriendNum].SetActive(true);

                    for (int k = 0; k < 4; k++)
                    {
                        if (k > tmpFriendNum)
                        {
                            nodeController.friends[k].SetActive(false);
                        }
                    }

                    break;
                }
            }

            // Counted even when no node matched the round.
            mapFriendCount[facebookScores_progMap[i].round]++;
        }
    }

    /// <summary>
    /// Packs the round into bits 20 and up; the score must stay below 1048576 (2^20) for
    /// UnMaskLeadeboardScore to recover both.
    /// </summary>
    static int MaskLeadeboardScore(MaskScore myScore)
    {
        int maskedScore = myScore.score + (myScore.round << 20);
        return maskedScore;
    }

    static MaskScore UnMaskLeadeboardScore(int myRawValue)
    {
        int mask1 = 0;
        int originalScore = 0;

        int maskRounded = 0;

        MaskScore myScore;
        myScore.round = 0;
        myScore.score = 0;

        // Shifting right by 20 gives the round, and subtracting that round shifted back gives the
        // score; 3158073 yields round 3 and score 12345.
        mask1 = myRawValue >> 20;
        maskRounded = mask1 << 20;
        originalScore = myRawValue - maskRounded;

        myScore.round = mask1;
        myScore.score = originalScore;

        return myScore;
    }

    /// <summary>
    /// Friends are requested only after a successful Login callback.
    /// </summary>
    public void RetrieveFriendsAndFillListBackEnd()
    {
        if (!bIsFacebookLogin)
        {
            return;
        }

        FacebookSNS.Instance().GetUserFriends();
    }

    /// <summary>
    /// Fills the invite list with friends who do not have the game installed, then shuffles it.
    /// </summary>
    public void PrepareDataToInviteFriendCall()
    {
        friendsToInviteList = null;
        string filter = "installed = 0";
        friendsToInviteList = FacebookSNS.Instance().QueryFriends(filter);
        RandomizeFriendInviteList();
    }

    /// <summary>
    /// A partial Fisher–Yates shuffle: each of the first maxFriendRequest positions (or all of
    /// them, if fewer) takes a random element from that position to the end, so the front of the
    /// list is a random selection.
    /// </summary>
    void RandomizeFriendInviteList()
    {
        int shuffleCount = friendsToInviteList.Count;

        if (shuffleCount > maxFriendRequest)
        {
            shuffleCount = maxFriendRequest;
        }

        for (int i = 0; i < shuffleCount; i++)
        {
            FacebookUserInfo auxUserInfo = friendsToInviteList[i];
            int rand = UnityEngine.Random.Range(i, friendsToInviteList.Count);
            friendsToInviteList[i] = friendsToInviteList[rand];
            friendsToInviteList[rand] = auxUserInfo;
        }
    }

    /// <summary>
    /// Does the same for friends who have the game installed.
    /// </summary>
    public void PrepareDataToHelpFriendCall()
    {
        friendsToHelpList = null;
        string filter = "installed = 1";
        friendsToHelpList = FacebookSNS.Instance().QueryFriends(filter);
        RandomizeFriendHelpList();
    }

    void RandomizeFriendHelpList()
    {
        int shuffleCount = friendsToHelpList.Count;

        if (shuffleCount > maxFriendRequest)
        {
            shuffleCount = maxFriendRequest;
        }

        for (int i = 0; i < shuffleCount; i++)
        {
            FacebookUserInfo auxUserInfo = friendsToHelpList[i];
            int rand = UnityEngine.Random.Range(i, friendsToHelpList.Count);
            friendsToHelpList[i] = friendsToHelpList[rand];
            friendsToHelpList[rand] = auxUserInfo;
        }
    }

    /// <summary>
    /// Queues an incoming request once per id; a duplicate returns before the inbox popup opens.
    /// </summary>
    public void OnAppRequestReceivedCall(FacebookAppRequest myRequest)
    {
        if (enqueueFacebookRequests == null)
        {
            enqueueFacebookRequests = new List<FacebookAppRequest>();
        }

        for (int i = 0; i < enqueueFacebookRequests.Count; i++)
        {
            if (myRequest.id == enqueueFacebookRequests[i].id)
            {
                return;
            }
        }

        enqueueFacebookRequests.Add(myRequest);

        // Update
        FacebookMenuListener.Instance.OpenFacebookInboxPopUp();
    }

    /// <summary>
    /// Removes the request with this id and returns true, or returns false when the queue is absent
    /// or holds no such id.
    /// </summary>
    public bool TryToConsumeRequest(string requestId)
    {
        if (enqueueFacebookRequests == null)
        {
            return false;
        }

        for (int i = (enqueueFacebookRequests.Count - 1); i >= 0; i--)
        {
            if (requestId == enqueueFacebookRequests[i].id)
            {
                enqueueFacebookRequests.RemoveAt(i);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only a successful send offers the reward; OnFacebookRequestSent does the same.
    /// </summary>
    public void OnFacebookInviteSent(bool bSuccess)
    {
        if (bSuccess)
        {
            FacebookMenuListener.Instance.TryToShowFacebookClaimReward3Diamonds();
        
        }
    }

    public void OnFacebookRequestSent(bool bSuccess)
    {
        if (bSuccess)
        {
            FacebookMenuListener.Instance.TryToShowFacebookClaimReward3Diamonds();
        }
    }

    /// <summary>
    /// One round's leaderboard group in rank order; roundNum is set when the score callback closes
    /// the group.
    /// </summary>
    public class FriendScoresByRounds : List<FriendScore>
    {
        public int roundNum;

        public FriendScoresByRounds()
        {

        }
    }
}
