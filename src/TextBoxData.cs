/*
 * Tags a non-fading text box instance with the type it shows.
 */
using UnityEngine;

public class TextBoxData : MonoBehaviour {
	
	public Const.TextBoxType type;

}
