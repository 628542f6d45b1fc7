using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Const;

/// <summary>
/// Fills the inbox with one tab per pending energy request, up to maxFriendsNum, and accepts the
/// checked ones.
/// </summary>
public class FacebookInboxController : MonoBehaviour
{
	public GameObject ScrollView;
	public GameObject selectAllGO;

    public int maxFriendsNum = 10;
	public int yOffsetUserTab = 125;
	
	public List<GameObject> friendsInboxTab = new List<GameObject>();
    bool bFirstTimeOpen = true;

	bool bSelectAllCheck = true;
	
	static FacebookInboxController _instance;

    public static FacebookInboxController Instance
    {
        get
        { return _instance; }
    }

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

	IEnumerator Refresh()
	{
		ScrollView.GetComponent<UIScrollView>().ResetPosition();

        //creates the rest of the app requests
        if (bFirstTimeOpen)
        {
            // The first open clones tab 0 until there are maxFriendsNum tabs; the list needs at
            // least one tab in it.
            int myCurrentCount = friendsInboxTab.Count;
            for (int i = myCurrentCount; i < maxFriendsNum; i++)
            {
                CreateInboxUserTab(friendsInboxTab[0]);
            }

            bFirstTimeOpen = false;

            //we need to wait for all the app request initialization to finish
            yield return new WaitForSeconds(0.1f);
		}

		//whatever the case activates the buttons according to the users
		if (FacebookMgr.Instance != null && FacebookMgr.Instance.enqueueFacebookRequests != null)
		{
			for (int i = 0; i < maxFriendsNum ; i++)
			{
				// Every tab is hidden first, so only tabs with a request stay visible.
				friendsInboxTab[i].SetActive(false);
			}
			
			// Shows min(maxFriendsNum, request count); with 3 requests, tabs 0 to 2 are shown.
			int numToShow = maxFriendsNum;
			if (FacebookMgr.Instance.enqueueFacebookRequests.Count < numToShow)
			{
				numToShow = FacebookMgr.Instance.enqueueFacebookRequests.Count;
			}

			for (int i = 0; i < numToShow; i++)
			{
				friendsInboxTab[i].SetActive(true);

				FacebookAppRequest myAppRequestItem = FacebookMgr.Instance.enqueueFacebookRequests[i];
				FacebookMgr.Instance.UpdateFriendsUrlPicList(myAppRequestItem.userId);

				FacebookUserTabInboxController userTabController = friendsInboxTab[i].GetComponent<FacebookUserTabInboxController>();

				userTabController.CallRetrieveFacebookPic(myAppRequestItem.userId);
				userTabController.SetRequestId(myAppRequestItem.id);
				
				userTabController.SetUserName(FacebookMgr.Instance.GetFullNameFromUserId(myAppRequestItem.userId));

			}
			
			FacebookMgr.Instance.UpdateProfilePicturesURLFromFacebook(true);
		}
	}

	//this method creates a new instance of a user tab to allow unlimited numbers of friends
	void CreateInboxUserTab(GameObject myUserTabRef)
	{
		GameObject tabClone = Instantiate(myUserTabRef) as GameObject;
		tabClone.transform.parent = myUserTabRef.transform.parent;
		
		// Each clone sits yOffsetUserTab below the last tab, e.g. 125 units.
		Vector3 position = friendsInboxTab[friendsInboxTab.Count - 1].transform.localPosition;
		position.y -= yOffsetUserTab;
		tabClone.transform.localPosition = position;
		
		//scale the object to one because is a clone
		tabClone.transform.localScale = Vector3.one;
		
		friendsInboxTab.Add(tabClone);
	}


	public void OnSelectAllToggleChanged()
	{
		if (selectAllGO == null)
			return;

		UIToggle toggle = selectAllGO.GetComponent<UIToggle>();

		bSelectAllCheck = toggle.value;

		// Hidden tabs get the value too.
		for(int i = 0; i < friendsInboxTab.Count; i++)
		{
			//set the value of the checkbox taking into account the total friends to avoid exceptions
			friendsInboxTab[i].GetComponent<FacebookUserTabInboxController>().SetCheckBoxValue(bSelectAllCheck);
		}
	}

	//controller to accept the request, takes the energy of this controller and transfers to the game
	public void OnFacebookInboxPopUpAccept()
	{
		for(int i = 0; i < friendsInboxTab.Count; i++)
		{
			FacebookUserTabInboxController userTabController = friendsInboxTab[i].GetComponent<FacebookUserTabInboxController>();

			if(userTabController.GetCheckBoxValue())
			{
				// Energy is granted only when the request is consumed.
				bool bConsume = FacebookMgr.Instance.TryToConsumeRequest(userTabController.GetRequestId());

				if(bConsume)
				{
					// Each accepted request fills energy to the maximum instead of adding one bar.
					int difference = (int)Const.EnergyMaxBars - GlobalVars.Instance.EnergyBarsCount;
					GlobalVars.Instance.AddBars(difference);
				}
			}
		}
		
		this.transform.gameObject.SetActive(false);
	}

}
