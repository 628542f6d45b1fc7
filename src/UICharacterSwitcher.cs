/*
 * Fills the switcher buttons, sorted by switcherId. Slot 0 shows the equipped champion. Slot n
 * shows the n-th of the other purchased champions, ranked by GetChampionPR from highest to lowest.
 * Slots beyond the purchased count are hidden.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class UICharacterSwitcher : MonoBehaviour
{
	private List<UICharacterSwitcherBtn> btnList;

	private void Awake()
	{
		btnList = GetComponentsInChildren<UICharacterSwitcherBtn>().ToList();
		btnList = btnList.OrderBy(i => i.switcherId).ToList();
	}

	private void OnEnable()
	{
		if (!GlobalVars.Instance)
		{
			return;
		}

		var list = GlobalVars.Instance.GetPurchasedList();
		// The count is taken before the equipped champion is removed, so it includes slot 0. For
		// example, 4 purchased show ids 0 to 3, and id k maps to sortedList[k - 1].
		var dataAmount = list.Count;
		// Validate over equipped character
		var selectedChampion = GlobalVars.Instance.GetPlayerChampion();
		var selectedData = list.Find(i => i.champion == selectedChampion);
		list.Remove(selectedData);
		var sortedList = list.OrderByDescending(i => GlobalVars.Instance.GetChampionPR(i.champion)).ToList();

		if (!GlobalVars.Instance.CanShowSwitcher())
		{
			// The whole switcher is hidden through the parent of the first button, which relies on
			// at least one button existing.
			btnList[0].transform.parent.gameObject.SetActive(false);
		}
		else
		{
			btnList[0].transform.parent.gameObject.SetActive(true);

			for (int i = 0; i < btnList.Count; i++)
			{
				var enable = btnList[i].switcherId < dataAmount;

				if (enable)
				{
					btnList[i].gameObject.SetActive(true);
					btnList[i].champion = btnList[i].switcherId == 0 ?
						selectedChampion : sortedList[btnList[i].switcherId - 1].champion;
					btnList[i].Refresh();
				}
				else
				{
					btnList[i].gameObject.SetActive(false);
				}
			}
		}
	}

	public void Refresh()
	{
		// Stays null until Awake has run, so calls made before then do nothing.
		if (btnList == null) return;

		for (int i = 0; i < btnList.Count; i++)
		{
			btnList[i].Refresh();
		}
	}
}
