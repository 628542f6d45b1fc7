/*
 * Exposes the most recently awakened instance as a static singleton and passes ShowFx and HideFx
 * on to the UIWidgetFader on the same object.
 */
using UnityEngine;

public class ComicFx : MonoBehaviour 
{
	UIWidgetFader _uiWidgetFader;

	//singleton----------
	private static ComicFx _instance = null;
	
	public static ComicFx Instance
	{
		get{return _instance;}
	}
	
	void Awake()
	{
		_instance = this;
		_uiWidgetFader = GetComponent<UIWidgetFader>();	
	}
	//-------------------

	public void ShowFx()
	{
		_uiWidgetFader.Show();
	}

	public void HideFx()
	{
		_uiWidgetFader.Hide();
	}
}
