/*
 * Fills a horizontal leaderboard of six friend tabs with Facebook scores for the round selected in
 * GlobalVars. The player can jump the scroll view back to the start or toward their own tab.
 * Refresh runs as a coroutine on enable and on OnChanged: the first time, it clones tabs until
 * there are six and waits briefly. It then hides all six and refills them in the order of
 * FacebookMgr's full score list. The player's 1-based slot among the shown tabs goes to
 * SetPlayerPosition, which picks the scroll offset used by the me button and hides that button
 * when the player is not shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FacebookLBPopUpController : MonoBehaviour
{
	
    public GameObject ScrollView;
    public GameObject meBtn;
    /// <summary>
    /// Horizontal gap between a cloned rank tab and the tab before it.
    /// </summary>
    public int xOffsetUserTab = 300;
	
    /// <summary>
    /// Element 0 is the clone source; Refresh indexes tabs 0 to 5, so six tabs must exist once the
    /// first open has run.
    /// </summary>
    public List<GameObject> friendsRankTab = new List<GameObject>();
	
    /// <summary>
    /// 1-based slot of the player among the shown tabs, or 0 when the player is not shown.
    /// </summary>
    private int playerPosition;
    /// <summary>
    /// True when the selected round has any entry with bIsFake equal to 1; ranks are then numbered
    /// by display order instead of the stored rankPos.
    /// </summary>
    private bool bHaveFakeScores;
    /// <summary>
    /// Cleared after the first refresh so that tabs are cloned only once.
    /// </summary>
    private bool bFirstTimeOpen = true;

    private static FacebookLBPopUpController _instance;
    public static FacebookLBPopUpController Instance
    {
        get
        {
            return _instance;
        }
    }

    // ViewPosition 6             -900   
    // ViewPosition 5             -900 
    // ViewPosition 4             -900 
    private Vector3 playerPositionOnScrollView = new Vector3(0f, 0f, 0f);

    void Awake()
    {
        _instance = this;
    }

    void OnEnable()
    {
        StartCoroutine(Refresh());
    }

    public void OnChanged()
    {
        StartCoroutine(Refresh());
    }

    /// <summary>
    /// Slots 1 to 3 keep a zero offset and slots 4 to 6 use -900 on x; any other nonzero value
    /// leaves meBtn shown with a zero offset.
    /// </summary>
    public void SetPlayerPosition(int myPlayerPos)
    {
        playerPosition = myPlayerPos;
        meBtn.SetActive(true);
        playerPositionOnScrollView = new Vector3(0f, 0f, 0f); 
        // 0 means the player's score is not among the shown tabs, so there is nothing to jump to.
        if (playerPosition == 0)
        {
            meBtn.SetActive(false);
        }
        else if (playerPosition == 1)
        {
            playerPositionOnScrollView = new Vector3(0f, 0f, 0f); 
        }
        else if(playerPosition == 2)
        {
            playerPositionOnScrollView = new Vector3(0f, 0f, 0f); 
        }
        else if (playerPosition == 3)
        {
            playerPositionOnScrollView = new Vector3(0f, 0f, 0f); 
        }
        else if (playerPosition == 4)
        {
            playerPositionOnScrollView = new Vector3(-900f, 0f, 0f); 
        }
        else if (playerPosition == 5)
        {
            playerPositionOnScrollView = new Vector3(-900f, 0f, 0f); 
        }
        else if (playerPosition == 6)
        {
            playerPositionOnScrollView = new Vector3(-900f, 0f, 0f); 
        }
    }

    public void OnBtnNumberOnePressed()
    {
        ScrollView.GetComponent<UIScrollView>().ResetPosition();
    }

    public void OnBtnMePressed()
    {
        // The reset comes first so that each press moves from the same origin: for slot 5 the
        // content moves by -900 on x.
        ScrollView.GetComponent<UIScrollView>().ResetPosition();
        ScrollView.GetComponent<UIScrollView>().MoveRelative(playerPositionOnScrollView);
    }

    IEnumerator Refresh()
    {
        ScrollView.GetComponent<UIScrollView>().ResetPosition();

        if (bFirstTimeOpen)
        {
            int myCurrentCount = friendsRankTab.Count;

            // Clones tab 0 until six tabs exist: with one scene tab at x = 0 and the default
            // offset, the clones sit at x = 300, 600, 900, 1200 and 1500.
            for (int i = myCurrentCount; i < 6; ++i)
            {
                CreateRankUserTab(friendsRankTab[0]);
            }

            bFirstTimeOpen = false;
            // The 0.1 second wait happens only once, after the tabs are created and before they
            // are first filled.
            yield return new WaitForSeconds(0.1f);
        }

        int myRoundId =  GlobalVars.Instance.SelectedRound;
        // Stays 0 when scores are missing or when the player has no entry among the six shown.
        int myRankOnLB = 0;

        if ((FacebookMgr.Instance != null) && (FacebookMgr.Instance.facebookScores_fullLB != null))
        {
            // Every row is hidden here, so rows the round does not fill show nothing.
            for (int i = 0; i < 6; ++i)
            {
                friendsRankTab[i].SetActive(false);
            }

            int resultsCount = 0;

            string myUserId = FacebookMgr.Instance.GetUserId();
            // check to search for FAKE Facebook Scores
            bHaveFakeScores = false;
            // This pre-scan covers the whole list for the round, so the numbering style is fixed
            // before any tab is filled.
            for (int i = 0; i < FacebookMgr.Instance.facebookScores_fullLB.Count; ++i)
            {
                if ((FacebookMgr.Instance.facebookScores_fullLB[i].round == myRoundId) && (FacebookMgr.Instance.facebookScores_fullLB[i].bIsFake == 1))
                {
                    bHaveFakeScores = true;
                    break;
                }
            }
                
            for (int i = 0; i < FacebookMgr.Instance.facebookScores_fullLB.Count; ++i)
            {             
                if (FacebookMgr.Instance.facebookScores_fullLB[i].round == myRoundId)
                {
                    FriendScore tmpFriendScore = FacebookMgr.Instance.facebookScores_fullLB[i];
                    friendsRankTab[resultsCount].SetActive(false);
                    if (tmpFriendScore.bIsFake == 0)
                    {
                        // Picture URLs are requested from FacebookMgr only for real users; fake
                        // entries pass their flag to the tab instead.
                        FacebookMgr.Instance.UpdateFriendsUrlPicList(tmpFriendScore.userId);
                    }                    
                    FacebookUserTabLBController myUserTabLBComponent = friendsRankTab[resultsCount].GetComponent<FacebookUserTabLBController>();
                    myUserTabLBComponent.CallRetrieveFacebookPic(tmpFriendScore.userId, tmpFriendScore.bIsFake);
                    if (tmpFriendScore.bIsFake == 0)
                    {
                        myUserTabLBComponent.SetUserName(FacebookMgr.Instance.GetFullNameFromUserId(tmpFriendScore.userId));
                    }
                    else // Fake Facebook users: name is taken from the score entry, not retrieved from Facebook
                    {
                        myUserTabLBComponent.SetUserName(tmpFriendScore.userName);                             
                    }
                    myUserTabLBComponent.SetPoints(GlobalVars.Instance.GetFormattedNumber(tmpFriendScore.score));
                    // When fake scores are present, stored ranks are ignored and the third
                    // matching entry shows "3"; otherwise each tab shows the entry's own rankPos.
                    if (bHaveFakeScores)
                    {
                        myUserTabLBComponent.SetRankNum((resultsCount+1).ToString());   // FAKE Scores
                    }
                    else
                    {
                        myUserTabLBComponent.SetRankNum(tmpFriendScore.rankPos.ToString());  // NO FAKE Scores
                    }
                    
                    friendsRankTab[resultsCount].SetActive(true);    
                    ++resultsCount;
                    // The comparison comes after the increment, so the player's slot is 1-based: a
                    // match in the first tab gives 1.
                    if (myUserId == tmpFriendScore.userId)
                    {
                        myRankOnLB = resultsCount;
                    }
                }
                // This check sits outside the round test, so the scan stops as soon as the sixth
                // tab is filled.
                if (resultsCount == 6) break;
            }

            // Runs after every shown real user has been passed to UpdateFriendsUrlPicList.
            FacebookMgr.Instance.UpdateProfilePicturesURLFromFacebook(true);

        }

        // Runs even when scores are unavailable; the rank then stays 0, which hides meBtn.
        SetPlayerPosition(myRankOnLB);

    }

    void CreateRankUserTab(GameObject myUserTabRef)
    {
        GameObject myNewRankTab = Instantiate(myUserTabRef) as GameObject;
        myNewRankTab.transform.parent = myUserTabRef.transform.parent;
        // Each clone is offset from the last tab in the list, so the tabs line up left to right.
        Vector3 position = friendsRankTab[friendsRankTab.Count-1].transform.localPosition;
        position.x = position.x + xOffsetUserTab;
        myNewRankTab.transform.localPosition = position;
        myNewRankTab.transform.localScale = Vector3.one;
        friendsRankTab.Add(myNewRankTab);
    }

}
