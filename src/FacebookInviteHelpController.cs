/*
 * Shows two lists of Facebook friends as rows of tabs under two scroll views, one list for
 * invitations and one for help requests that carry battery data, and sends a request to the
 * checked friends. Each enable or OnChanged call loads localized titles and messages, then
 * rebuilds both lists from FacebookMgr. It does this by hiding, cloning and refilling tabs, and
 * the first tab of each list is the source of every clone. The two tab buttons set
 * bIsInviteContext, which decides which list select-all and send act on. The invite and help lists
 * are handled by parallel copies of the same refresh and clone code.
 */
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;

public class FacebookInviteHelpController : MonoBehaviour
{
    public GameObject btnInviteFriends, btnHelpFriends;
    public GameObject scrollViewInviteFriends, scrollViewHelpFriends;
    public GameObject selectAllGO;

    /// <summary>
    /// Caps how many rows each list fills: with 25 friends and the default 10, only the first 10 in
    /// FacebookMgr's order are shown.
    /// </summary>
    public int maxFriendsNum = 10;
    /// <summary>
    /// Vertical gap in local units between a cloned tab and the tab above it.
    /// </summary>
    public int yOffsetUserTab = 125;

    /// <summary>
    /// Each list needs at least one tab set in the scene before a refresh can add rows, because
    /// element 0 is cloned; this class only adds tabs and never destroys them.
    /// </summary>
    public List<GameObject> friendsToInviteTabs = new List<GameObject>();
    public List<GameObject> friendsToHelpTabs = new List<GameObject>();

    private bool bIsInviteContext = true;   // send invites else send helps  
    private bool bSelectAllCheck = true;
    List<FacebookUserInfo> myFriendsToInviteList, myFriendsToHelpList;
    public string facebookTitleInv = string.Empty;
    public string facebookMessageInv = string.Empty;
    public string facebookTitleBattery = string.Empty;
    public string facebookMessageBattery = string.Empty;

    /// <summary>
    /// Assigned in Awake, so Instance is null until an instance has woken, and after that it refers
    /// to the most recently woken one.
    /// </summary>
    static FacebookInviteHelpController _instance;
    public static FacebookInviteHelpController Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void OnEnable()
    {
        Refresh();
    }

    public void OnChanged()
    {
        Refresh();
    }

    public void OnBtnInviteFriendsPressed()
    {
        // NGUI draws sprites with higher depth on top, so the pressed tab button is raised above
        // the other one.
        btnInviteFriends.GetComponent<UISprite>().depth = 24;
        btnHelpFriends.GetComponent<UISprite>().depth = 22;

        scrollViewHelpFriends.SetActive(false);
        scrollViewInviteFriends.SetActive(true);

        // Resets both scroll views, not only the one now shown.
        ResetScrollViewPositions();
        bIsInviteContext = true;
    }

    public void OnBtnHelpFriendsPressed()
    {
        btnInviteFriends.GetComponent<UISprite>().depth = 22;
        btnHelpFriends.GetComponent<UISprite>().depth = 24;

        scrollViewInviteFriends.SetActive(false);
        scrollViewHelpFriends.SetActive(true);

        ResetScrollViewPositions();
        bIsInviteContext = false;
    }

    void Refresh()
    {
        // Text is read by key on every refresh, so a language change appears after OnChanged or
        // after the object is re-enabled.
        facebookTitleInv    = LocalizationMgr.Instance.GetTextValue("Facebook.Internal.InviteTitle");
        facebookMessageInv  = LocalizationMgr.Instance.GetTextValue("Facebook.Internal.InviteMsg");
        facebookTitleBattery    = LocalizationMgr.Instance.GetTextValue("Facebook.Internal.BatteryTitle");
        facebookMessageBattery  = LocalizationMgr.Instance.GetTextValue("Facebook.Internal.BatteryMsg");

        ResetScrollViewPositions();
        RefreshInvitations();
        RefreshHelps();
        // Called only after both lists have passed each shown friend id to
        // UpdateFriendsUrlPicList.
        FacebookMgr.Instance.UpdateProfilePicturesURLFromFacebook(true);
    }

    private void ResetScrollViewPositions()
    {
        scrollViewInviteFriends.GetComponent<UIScrollView>().ResetPosition();
        scrollViewHelpFriends.GetComponent<UIScrollView>().ResetPosition();
    }

    private void RefreshInvitations()
    {
        // Read before the null check; this count only grows, since clones are added and none are
        // removed.
        int myCurrentCount = friendsToInviteTabs.Count;

        // When the manager or its list is missing, the existing tabs keep whatever they showed
        // before.
        if ( ((FacebookMgr.Instance == null) || (FacebookMgr.Instance.friendsToInviteList == null)) )
        {
            return;
        }

        myFriendsToInviteList = FacebookMgr.Instance.friendsToInviteList;

        int myNewCount = myFriendsToInviteList.Count;

        if (myNewCount > maxFriendsNum)
            myNewCount = maxFriendsNum;

        // removing previosuly visualized items some could be removed
        for (int i = 1; i < myCurrentCount; ++i)
        {
            // The loop starts at 1, so tab 0 is never hidden here; with an empty friend list it
            // keeps its previous state while every other tab is hidden.
            friendsToInviteTabs[i].SetActive(false);
        }

        // creating new items if needed
        for (int i = myCurrentCount; i < myNewCount; ++i)
        {
            // Runs only when more friends are to be shown than tabs exist: with 1 tab and 3
            // friends it clones two tabs, which become entries 1 and 2.
            CreateInviteUserTab(friendsToInviteTabs[0]);
        }

        // update info into items
        for (int i = 0; i < myNewCount; ++i)
        {
            friendsToInviteTabs[i].SetActive(true);
            // Passes the id to FacebookMgr before the tab asks for its picture.
            FacebookMgr.Instance.UpdateFriendsUrlPicList(myFriendsToInviteList[i].id);
            friendsToInviteTabs[i].GetComponent<FacebookUserTabController>().CallRetrieveFacebookPic(myFriendsToInviteList[i].id);
            // The shown name is the first and last name joined by a single space.
            friendsToInviteTabs[i].GetComponent<FacebookUserTabController>().SetUserName(myFriendsToInviteList[i].firstName + " " + myFriendsToInviteList[i].lastName);
        }
    }

    void CreateInviteUserTab(GameObject myUserTabRef)
    {
        // Clones the template tab with its components and current active state, then places the
        // clone under the same parent.
        GameObject myNewFriendTab = Instantiate(myUserTabRef) as GameObject;
        myNewFriendTab.transform.parent   = myUserTabRef.transform.parent;
        // The clone is positioned from the last tab in the list, not from the template: with the
        // last tab at y = -125 and the default offset of 125, the clone lands at y = -250.
        Vector3 position = friendsToInviteTabs[friendsToInviteTabs.Count - 1].transform.localPosition;
        position.y = position.y - yOffsetUserTab; 
        myNewFriendTab.transform.localPosition  = position;
        // Scale is set back to one after the clone is reparented.
        myNewFriendTab.transform.localScale     = Vector3.one;
        friendsToInviteTabs.Add(myNewFriendTab);
    }

    // - - - - - - - - - - - - - - - - - - - - - - - - 

    private void RefreshHelps()
    {
        // Mirrors RefreshInvitations for friendsToHelpTabs and FacebookMgr.friendsToHelpList, with
        // the same cap, the same reuse of tabs and the same template tab 0.
        int myCurrentCount = friendsToHelpTabs.Count;

        if (((FacebookMgr.Instance == null) || (FacebookMgr.Instance.friendsToHelpList == null)))
        {
            return;
        }

        myFriendsToHelpList = FacebookMgr.Instance.friendsToHelpList;

        int myNewCount = myFriendsToHelpList.Count;

        if (myNewCount > maxFriendsNum)
            myNewCount = maxFriendsNum;

        // removing previosuly visualized items some could be removed
        for (int i = 1; i < myCurrentCount; ++i)
        {
            friendsToHelpTabs[i].SetActive(false);
        }

        // creating new items if needed
        for (int i = myCurrentCount; i < myNewCount; ++i)
        {
            CreateHelpUserTab(friendsToHelpTabs[0]);
        }

        // update info into items
        for (int i = 0; i < myNewCount; ++i)
        {
            friendsToHelpTabs[i].SetActive(true);
            FacebookMgr.Instance.UpdateFriendsUrlPicList(myFriendsToHelpList[i].id);
            friendsToHelpTabs[i].GetComponent<FacebookUserTabController>().CallRetrieveFacebookPic(myFriendsToHelpList[i].id);
            friendsToHelpTabs[i].GetComponent<FacebookUserTabController>().SetUserName(myFriendsToHelpList[i].firstName + " " + myFriendsToHelpList[i].lastName);
        }
    }

    /// <summary>
    /// Same as CreateInviteUserTab, but stacks the clone below the last help tab.
    /// </summary>
    void CreateHelpUserTab(GameObject myUserTabRef)
    {
        GameObject myNewFriendTab = Instantiate(myUserTabRef) as GameObject;
        myNewFriendTab.transform.parent = myUserTabRef.transform.parent;
        Vector3 position = friendsToHelpTabs[friendsToHelpTabs.Count - 1].transform.localPosition;
        position.y = position.y - yOffsetUserTab;
        myNewFriendTab.transform.localPosition = position;
        myNewFriendTab.transform.localScale = Vector3.one;
        friendsToHelpTabs.Add(myNewFriendTab);
    }

    // - - - - - - - - - - - - - - - - - - - - - - - 

    public void OnSelectAllToggleChanged()
    {
        // Returns without changing anything when no toggle object is assigned.
        if (selectAllGO == null) return;

        UIToggle selectAllToggle = selectAllGO.GetComponent<UIToggle>();

        bSelectAllCheck = selectAllToggle.value;

        // Only the list of the current tab is changed, and hidden tabs beyond the shown friends
        // are set as well; OnSendPressed ignores those because it reads only active tabs.
        if (bIsInviteContext)
        {
            for (int i = 0; i < friendsToInviteTabs.Count; ++i)
                friendsToInviteTabs[i].GetComponent<FacebookUserTabController>().SetCheckBoxValue(bSelectAllCheck);
        }
        else
        {
            for (int i = 0; i < friendsToHelpTabs.Count; ++i)
                friendsToHelpTabs[i].GetComponent<FacebookUserTabController>().SetCheckBoxValue(bSelectAllCheck); 
        }
    }

    public void OnSendPressed()
    {
        List<string> myFriendsId = new List<string>();

        if (bIsInviteContext)
        {
            // Hidden rows hold friends no longer in the list, so only shown rows are sent.
            for (int i = 0; i < friendsToInviteTabs.Count; ++i)
            {
                if (friendsToInviteTabs[i].activeSelf && friendsToInviteTabs[i].GetComponent<FacebookUserTabController>().GetCheckBoxValue())
                {
                    // The id is read back from the tab controller rather than from the friend
                    // list.
                    myFriendsId.Add( friendsToInviteTabs[i].GetComponent<FacebookUserTabController>().GetUserId());
                }
            }

            // Nothing is sent when no shown tab is checked.
            if (myFriendsId.Count > 0)
            {
                FacebookSNS.Instance().InviteFriends(myFriendsId, this.facebookTitleInv, this.facebookMessageInv, true);
            }
        }
        else
        {
            for (int i = 0; i < friendsToHelpTabs.Count; ++i)
            {
                if (friendsToHelpTabs[i].activeSelf && friendsToHelpTabs[i].GetComponent<FacebookUserTabController>().GetCheckBoxValue())
                {
                    myFriendsId.Add( friendsToHelpTabs[i].GetComponent<FacebookUserTabController>().GetUserId());
                }
            }

            if (myFriendsId.Count > 0)
            {
                Dictionary<string,string> myRequestData = new Dictionary<string,string>();
                Debug.Log("OnSendPressed() called, MY REQUEST SENT ID |||||||||||||||| BATTERY FULL");
                // Help requests differ from invites by this extra data entry, key "battery" with
                // value "full", sent with the battery title and message.
                myRequestData.Add("battery","full");
                FacebookSNS.Instance().SendAppRequest(myFriendsId, this.facebookTitleBattery, this.facebookMessageBattery, myRequestData, true);
            }

        }
    }
}
