/*
 * Creates, positions and fills on-screen text boxes from a per-type configuration list, and tracks
 * the latest instance of each type. ShowTextBox looks up the TextBoxInfo for a type and
 * instantiates its prefab under the configured parent. It writes the localized,
 * placeholder-replaced text into the first label, then either schedules a timed destroy or tags
 * the box with TextBoxData. The tracking array is shared by ShowTextBox, IsShowing and
 * DestroyTextBox. Awake must run before other scripts use Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TextBoxMgr : MonoBehaviour {

	public float fadeOutTime = 1f;

	/// <summary>
	/// One slot per enum value, indexed by casting the type to int; holds the most recent instance,
	/// whether it fades or not.
	/// </summary>
	GameObject[] tbLastInstanceArray = new GameObject[ Enum.GetValues( typeof(Const.TextBoxType) ).Length ];

	public Camera uiCam;

	public List<TextBoxInfo> tbInfoList;

	static TextBoxMgr _instance = null;
	public static TextBoxMgr Instance{ get{ return _instance; } }

	void Awake () {
		_instance = this;
	}

	public void ShowTextBox (Const.TextBoxType tbType) {
		TextBoxInfo tbInfo = tbInfoList.Find(delegate(TextBoxInfo i) { return i.type == tbType; });

		//only one of this type is displayed at any time
		if (tbInfo.singleInstance) {
			//destroy any existing instance
			if (tbLastInstanceArray[(int)tbInfo.type] != null) {
				// The slot is cleared at once because Destroy is deferred to the end of the frame,
				// so the visibility check below already treats this type as gone.
				Destroy(tbLastInstanceArray[(int)tbInfo.type]);
				tbLastInstanceArray[(int)tbInfo.type] = null;
			}

		}

		//dont show if it's already visible
		if (!tbInfo.fadeOut && tbLastInstanceArray[(int)tbType] != null) return;


		GameObject tbGO = Instantiate(tbInfo.txtBoxPrefab, Vector3.zero, Quaternion.identity) as GameObject;

		tbLastInstanceArray[(int)tbInfo.type] = tbGO;

		//parent
		if (tbInfo.parentGO != null) {
			// Cancels the combined scale of the parent and its own parent so the box keeps its
			// prefab size; e.g. scales 0.5 and 0.004 give 1 / 0.002 = 500. This needs parentGO to
			// have a parent.
			tbGO.transform.parent = tbInfo.parentGO.transform;
			//normalize the scale
			float sclNormX = 1f / (tbInfo.parentGO.transform.localScale.x * tbInfo.parentGO.transform.parent.localScale.x);
			float sclNormY = 1f / (tbInfo.parentGO.transform.localScale.y * tbInfo.parentGO.transform.parent.localScale.y);
			tbGO.transform.localScale = new Vector3(sclNormX, sclNormY, 1f);
		}

		tbGO.transform.localPosition = new Vector3(tbInfo.x, tbInfo.y, 0);

		string txt = LocalizationMgr.Instance.GetTextValue(tbInfo.textKey);
		// Every occurrence of the configured placeholder is swapped for a runtime value from
		// StringReplacer; a null or empty placeholder leaves the text untouched.
		if (tbInfo.replaceString!=null && tbInfo.replaceString.Length>0) {
			txt = txt.Replace(tbInfo.replaceString, StringReplacer.GetReplaceString(tbInfo.replaceStringType));
		}

		//set texts
		UILabel[] labels = tbGO.GetComponentsInChildren<UILabel>(true);
		labels[0].text = txt;

		if (tbInfo.fadeOut) {
			TimedDestroy td = tbGO.AddComponent(typeof(TimedDestroy)) as TimedDestroy;
			td.Timer = fadeOutTime;
			td.pauseOnPopups = tbInfo.pauseOnPopups;
		}
		else {
			TextBoxData tbData = tbGO.AddComponent(typeof(TextBoxData)) as TextBoxData;
			tbData.type = tbInfo.type;
		}

		if (GlobalVars.Instance != null) {
			GlobalVars.Instance.SetShownTextBox(tbType);
		}
	}

	public bool IsShowing (Const.TextBoxType tbType) {
		// Relies on Unity's null comparison for destroyed objects, so a box removed by
		// DestroyTextBox or by a timed destroy only reads as gone once the deferred destroy has
		// run.
		return tbLastInstanceArray[(int)tbType] != null;
	}

	public void DestroyTextBox (Const.TextBoxType tbType) {
		if (tbLastInstanceArray[(int)tbType] != null) {
			Destroy(tbLastInstanceArray[(int)tbType]);
		}
	}
}
