using UnityEngine;

[ExecuteInEditMode]
public class BannerAdCollider : MonoBehaviour
{
#region components

	public GameObject bannerAdBtn;

#endregion

#region methods

	// Update is called once per frame
	void Update () 
	{
        // Re-applied each update, editor included, so the button tracks AdMgr.ShowAds.
        bannerAdBtn.SetActive(AdMgr.ShowAds);
	}
#endregion
}
