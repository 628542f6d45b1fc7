/*
 * Loads a profile picture into a UITexture for a given user id. For real users it polls the
 * Facebook manager's friend picture URL list once a second until the id has a non-empty URL. It
 * then downloads the picture with WWW and shows it, or defaultPic if the download reports an
 * error. For fake users the id is matched against the random users' flag countries and the
 * matching flag texture is shown. bInfoRetrieved makes a newly set id refresh once: right away if
 * the object is active, otherwise on its next enable.
 */
using UnityEngine;
using System.Collections;
using static Const;

public class FacebookFriendRetrievePic : MonoBehaviour
{
    public int picNum = 0;
    public Texture defaultPic;
    UITexture uiTexure;
    int timesToCheck = 0;
    string userId = string.Empty;
    string textureUrl = string.Empty;
    int timeOut = 30; //30 secs now.

    void Awake()
    {
        //this is a basic reference to all operations in this component
        uiTexure = GetComponent<UITexture>();
    }

    void OnEnable()
    {
        //resets the pics.
        if (bInfoRetrieved == false)
        {
            bInfoRetrieved = true;
            Refresh();
        }   
    }

    bool bInfoRetrieved = false;

    /// <summary>
    /// bIsFake is an int flag. A value of 0 means a real Facebook user; any other value selects the
    /// flag lookup in CheckForFakePic, where userId is compared with a country.
    /// </summary>
    public void OnUserIdSetted(string myUserId, int bIsFake = 0)
    {
        bInfoRetrieved = false;

        userId = myUserId;
        bIsFakeUser = bIsFake;

        if (gameObject.activeInHierarchy)
        {
            bInfoRetrieved = true;
            Refresh();
        }   
    }

    int bIsFakeUser = 0;

    //refreshes all the information to display for each button
    void Refresh()
    {
        // Each refresh starts a fresh budget of timeOut checks.
        timesToCheck = 0;

        // Stops the checks and downloads for the previous user.
        StopAllCoroutines();

        if(bIsFakeUser == 0)
        {
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(CheckForUrlPic());
            }
        }
        else
        {
            CheckForFakePic();
        }
    }


    /// <summary>
    /// Takes the first list entry whose id matches this user; an empty URL there counts as not
    /// ready yet. After a one-second wait the coroutine either reschedules itself or starts the
    /// download. With timeOut 30 that allows up to 30 rechecks after the first. When the rechecks
    /// run out, no texture is assigned.
    /// </summary>
    IEnumerator CheckForUrlPic()
    {
        bool bSuccess = false;

        bool bUserIdChecked = false;
        for(int i = 0; i < FacebookMgr.Instance.friendsUrlPicList.Count; i++)
        {
            if(FacebookMgr.Instance.friendsUrlPicList[i].userId == userId)
            {
                bUserIdChecked = true;
                if (FacebookMgr.Instance.friendsUrlPicList[i].userPicUrl == string.Empty)
                {
                    textureUrl = string.Empty;
                    bSuccess = false;
                    break;
                }
                if (FacebookMgr.Instance.friendsUrlPicList[i].userPicUrl != string.Empty)
                {
                    textureUrl = FacebookMgr.Instance.friendsUrlPicList[i].userPicUrl;
                    bSuccess = true;
                    break;
                }
            }
            if(bUserIdChecked)
            {
                break;
            }
        }

        yield return new WaitForSeconds(1.0f);

        // A user id missing from the list is not fetched yet either, so checking goes on.
        if (bSuccess == false && timesToCheck < timeOut)
        {
            timesToCheck++;
            StartCoroutine(CheckForUrlPic());
        }
        else if (bSuccess == true)
        {
            StartCoroutine(SetFacebookImageOnTexture());
        }        
    }

    IEnumerator SetFacebookImageOnTexture()
    {
        // Downloads from the URL found by the last successful check. The request is disposed after
        // the texture or the default has been assigned.
        WWW www = new WWW(textureUrl);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            uiTexure.mainTexture = defaultPic;
        }
        else
        {   
            uiTexure.mainTexture = www.texture;
        }
        www.Dispose();
    }

    /// <summary>
    /// If no flag's country equals userId, the texture is left unchanged.
    /// </summary>
    void CheckForFakePic()
    {
        for(int i = 0; i < FacebookRandomUsers.Instance._facebookFlags.Length; ++i)
        {
            if(FacebookRandomUsers.Instance._facebookFlags[i].country == userId)
            {
                uiTexure.mainTexture = FacebookRandomUsers.Instance._facebookFlags[i].FlagTex;
                break;
            }
        }
    }

}
