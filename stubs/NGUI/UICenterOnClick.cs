// Stand-in for NGUI's UICenterOnClick: a click centers the scroll view on this object.
using UnityEngine;

public class UICenterOnClick : MonoBehaviour
{
	void OnClick()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null && center.enabled) center.CenterOn(transform);
	}
}
