/*
 * Scrolls a UITexture horizontally by shifting its uvRect x by speed times the smoothed frame time
 * in each LateUpdate.
 */
using UnityEngine;

public class UVShifter : MonoBehaviour 
{
	UITexture _uiTexture;
	public float speed = 8;
	
	void Awake () 
	{
		_uiTexture = GetComponent<UITexture>();
	}
	
	void LateUpdate ()
	{
		// uvRect is a struct copy, so the shift takes effect only when it is assigned back.
		Rect uvRect = _uiTexture.uvRect;
		uvRect.x += speed * Time.smoothDeltaTime;
		_uiTexture.uvRect = uvRect;
	}
}
