/*
 * Singleton that holds the swipe prompt widgets and a charge value they share. Awake hides every
 * listed swiper, and ShowSwiper activates the one that matches a direction and type. The active
 * swiper writes its progress into Charge, and other code can read it from there or clear it with
 * ResetCharge.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwiperMgr : MonoBehaviour
{
	public List<UISwiperBase> swipersList = new List<UISwiperBase>();
	private float _charge;

	public float Charge 
	{ 
		set { _charge = value; } 
		get { return _charge; } 
	}
	
	public void ResetCharge()
	{
		Charge = 0.0f;
	}
	
#region Singleton
private static SwiperMgr _instance;
    public static SwiperMgr Instance { get { return _instance; } }
	
	void Awake() 
	{
		_instance = this;
		for(int i=0; i < swipersList.Count; ++i)
		{
			swipersList[i].gameObject.SetActive(false);
		}
	}
	#endregion
    
    public void ShowSwiper(FingerGestures.SwipeDirection swipeDirection, Const.SwiperType swiperType)
    {
		if(swiperType == Const.SwiperType.None)
			return;
		
		// Takes the first swiper in list order that matches both direction and type, then
		// recentres it on its parent.
		GameObject swiper = swipersList.Find(delegate(UISwiperBase i){ return (i.swipeDirection == swipeDirection && i.swiperType == swiperType); }).gameObject;
		swiper.SetActive(true);
		swiper.transform.localPosition = Vector3.zero;
    }

	public void HideAllSwipers()
	{
		for(int i=0; i < swipersList.Count; ++i)
		{
			swipersList[i].gameObject.SetActive(false);
		}
	}


	public bool IsShowing()
	{
		for(int i=0; i < swipersList.Count; ++i)
		{
			if(swipersList[i].gameObject.activeInHierarchy)
				return true;
		}

		return false;
	}
}
