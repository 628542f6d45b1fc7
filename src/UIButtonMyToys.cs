/*
 * Tints a champion's toy button on enable: white if purchased, 30% grey if not, keeping its old
 * color while the event select screen is active; the rays start hidden.
 */
using UnityEngine;

public class UIButtonMyToys : MonoBehaviour
{
	[SerializeField]
	private Const.Champion champion;
	
	
	static float disabled = 0.3f;
	Color disabledColor = new Color(disabled, disabled, disabled);
	
	public GameObject raysGO;
	
	UIWidget _widget;
	
	
	
	
	void Awake()
	{
		_widget = GetComponent<UIWidget>();
		raysGO.SetActive(false);
	}
	
	void OnEnable()
	{
		if(EventSelectController.Instance &&
		   EventSelectController.Instance.transform.gameObject.activeInHierarchy)
			return;
		
		if(GlobalVars.Instance.GetTBIsPurchased(champion))
			_widget.color = Color.white;
		else
			_widget.color = disabledColor;
	}
}
