/*
 * Three row controllers, for friend, inbox and leaderboard lists, push a user's picture request,
 * name and other fields into child widgets. Every setter returns silently when its target
 * GameObject reference is unset. The user id is cached only when CallRetrieveFacebookPic runs, so
 * GetUserId returns null before that, and it returns an empty string whenever the name widget is
 * unset, even if an id was cached.
 */
using UnityEngine;

public class FacebookUserTabController : MonoBehaviour
{
    public GameObject facebookGOPicRef;
    public GameObject facebookGONameText;
    public GameObject facebookGOCheckBox;

    string cachedUserId;

    /// <summary>
    /// The id is cached after the picture request, so if the picture object lacks
    /// FacebookFriendRetrievePic the call throws and no id is stored.
    /// </summary>
    public void CallRetrieveFacebookPic(string userId)
    {
        if (facebookGOPicRef == null)
        {
            return;
        }

        FacebookFriendRetrievePic myComp = facebookGOPicRef.GetComponent<FacebookFriendRetrievePic>();
        myComp.OnUserIdSetted(userId, 0);
		cachedUserId = userId;
    }

    public void SetUserName(string userName)
    {
        if (facebookGONameText == null)
        {
            return;
        }

        facebookGONameText.GetComponent<UILabel>().text = userName;

    }

    /// <summary>
    /// Checks the name widget, not the picture widget, before returning the cached id.
    /// </summary>
    public string GetUserId()
    {
        if (facebookGONameText == null)
        {
            return string.Empty;
        }

        return cachedUserId;
    }

    public void SetCheckBoxValue(bool bValue)
    {
        if (facebookGOCheckBox == null)
        {
            return;
        }

        facebookGOCheckBox.GetComponent<UIToggle>().value = bValue;
    }

    public bool GetCheckBoxValue()
    {
        if (facebookGOCheckBox == null)
        {
            return false;
        }

        return facebookGOCheckBox.GetComponent<UIToggle>().value;
    }
}

/// <summary>
/// Same row API as FacebookUserTabController, plus a request id kept as given for the caller to
/// read back.
/// </summary>
public class FacebookUserTabInboxController : MonoBehaviour
{
    public GameObject facebookGOPicRef;
    public GameObject facebookGONameText;
    public GameObject facebookGOCheckBox;

    string cachedUserId;

    string cachedRequestId;

    public void CallRetrieveFacebookPic(string userId)
    {
        if (facebookGOPicRef == null)
        {
            return;
        }

        FacebookFriendRetrievePic myComp = facebookGOPicRef.GetComponent<FacebookFriendRetrievePic>();
        myComp.OnUserIdSetted(userId, 0);
        cachedUserId = userId;
    }

    /// <summary>
    /// No null check or validation; GetRequestId returns null until this is called.
    /// </summary>
    public void SetRequestId(string requestId)
    {
        cachedRequestId = requestId;
    }

    public string GetRequestId()
    {
        return cachedRequestId;
    }

    public void SetUserName(string userName)
    {
        if (facebookGONameText == null)
        {
            return;
        }

        facebookGONameText.GetComponent<UILabel>().text = userName;
    }

    public string GetUserId()
    {
        if (facebookGONameText == null)
        {
            return string.Empty;
        }

        return cachedUserId;
    }

    public void SetCheckBoxValue(bool bValue)
    {
        if (facebookGOCheckBox == null)
        {
            return;
        }

        facebookGOCheckBox.GetComponent<UIToggle>().value = bValue;
    }

    public bool GetCheckBoxValue()
    {
        if (facebookGOCheckBox == null)
        {
            return false;
        }

        return facebookGOCheckBox.GetComponent<UIToggle>().value;
    }
}

/// <summary>
/// Leaderboard row: adds points and rank text, passed in as ready-made strings, and a send action.
/// </summary>
public class FacebookUserTabLBController : MonoBehaviour
{
    public GameObject facebookGOPicRef;
    public GameObject facebookGONameText;
    public GameObject facebookGOPointsText;
    public GameObject facebookGORankText;
    public GameObject facebookGOSendBattery;

    string cachedUserId;

    public string facebookTitleBattery = string.Empty;
    public string facebookMessageBattery = string.Empty;

    /// <summary>
    /// bIsFake defaults to 0, the value the other two controllers always pass to OnUserIdSetted.
    /// </summary>
    public void CallRetrieveFacebookPic(string userId, int bIsFake = 0)
    {
        if (facebookGOPicRef == null)
        {
            return;
        }

        FacebookFriendRetrievePic myComp = facebookGOPicRef.GetComponent<FacebookFriendRetrievePic>();
        myComp.OnUserIdSetted(userId, bIsFake);
        cachedUserId = userId;
    }

    public void SetUserName(string userName)
    {
        if (facebookGONameText == null)
        {
            return;
        }

        facebookGONameText.GetComponent<UILabel>().text = userName;

    }

    public void SetPoints(string myValue)
    {
        if (facebookGOPointsText == null)
        {
            return;
        }

        facebookGOPointsText.GetComponent<UILabel>().text = myValue;
    }

    public void SetRankNum(string myValue)
    {
        if (facebookGORankText == null)
        {
            return;
        }

        facebookGORankText.GetComponent<UILabel>().text = myValue;
    }

    public string GetUserId()
    {
        if (facebookGONameText == null)
        {
            return string.Empty;
        }

        return cachedUserId;
    }

    /// <summary>
    /// Does nothing unless FacebookMgr exists and reports a login. Otherwise it loads the localized
    /// title and message into the public fields, shows the help panel and hides the leaderboard
    /// popup, in that order.
    /// </summary>
    public void OnBtnSendBatteryPressed()
    {
        if (FacebookMgr.Instance == null || FacebookMgr.Instance.GetFacebookLoginStatus() == false)
        {
            return;
        }

        System.Collections.Generic.List<string> tempUserIDs = new System.Collections.Generic.List<string>();
        tempUserIDs.Add(cachedUserId);

        facebookTitleBattery = LocalizationMgr.Instance.GetTextValue("Facebook.Internal.BatteryTitle");
        facebookMessageBattery = LocalizationMgr.Instance.GetTextValue("Facebook.Internal.BatteryMsg");

        FacebookMenuListener.Instance.ShowFacebookHelp();
        FacebookMenuListener.Instance.FacebookLBPopUp.SetActive(false);
    }


}
