/*
 * Shows the signed-in Facebook user's own picture on a card. Whenever the card is enabled or
 * OnChanged is called, it polls once a second until the Facebook manager has user info. It then
 * refreshes the friends' picture URL list with the user's id and passes that id to the picture
 * loader on facebookGOPicRef.
 */
using UnityEngine;
using System.Collections;
using static Const;

public class FacebookFaceCardController : MonoBehaviour
{
	public GameObject facebookGOPicRef;

    static FacebookFaceCardController _instance;

    /// <summary>
    /// This retry counter is shared by every Refresh run and resets only when user info is found.
    /// Once the limit is used up, later calls check just once.
    /// </summary>
    int timesToCheck = 0;
    int timeOut = 17; //17 secs now, since we just need the first time we use the feature

    public static FacebookFaceCardController Instance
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
        if (FacebookMgr.Instance == null || FacebookMgr.Instance.GetUserInfo() == null)
        {
            // With timeOut 17, the check retries at counts 0 through 17. That gives up to 18
            // one-second retries before falling through to a final check.
            if (timesToCheck <= timeOut)
            {
                timesToCheck++;
                yield return new WaitForSeconds(1.0f);
                StartCoroutine(Refresh());
                yield break;
            }
        }
        
        //Facebook wrapper initialized.
        if (FacebookMgr.Instance != null && FacebookMgr.Instance.GetUserInfo() != null)
        {
            timesToCheck = 0;
            SetUserPic();
        }
	}

    void SetUserPic()
    {
        FacebookMgr.Instance.UpdateFriendsUrlPicList(FacebookMgr.Instance.GetUserInfo().id);
        FacebookMgr.Instance.UpdateProfilePicturesURLFromFacebook(true);

        // The manager updates run even without a picture target; only the hand-off to the loader
        // needs one.
        if (facebookGOPicRef == null)
        {
            return;
        }

        FacebookFriendRetrievePic retrievePic = facebookGOPicRef.GetComponent<FacebookFriendRetrievePic>();
        retrievePic.OnUserIdSetted(FacebookMgr.Instance.GetUserInfo().id);

        
    }
}
