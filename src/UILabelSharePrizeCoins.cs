/*
 * Writes Const.SharePrizeCoins into this object's UILabel once, in Awake.
 */
using UnityEngine;

public class UILabelSharePrizeCoins : MonoBehaviour {

	private UILabel _label;
	
	void Awake()
	{
		_label = this.GetComponent<UILabel>();
		_label.text = Const.SharePrizeCoins.ToString();
	}
}
