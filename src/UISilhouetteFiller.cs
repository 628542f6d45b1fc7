using UnityEngine;

public class UISilhouetteFiller : MonoBehaviour 
{
	UITexture _uiTexture;
	public Const.Champion champion;

	public UISilhouetteFiller()
	{}

	void Awake()
	{
		_uiTexture = GetComponent<UITexture>();
	}

	void Update()
	{
		//fill the silhouette with its corresponding percent owned
		var fillValue = GlobalVars.Instance? GlobalVars.Instance.GetOwnedPercentage(champion) : 0.0f;
		_uiTexture.fillAmount = fillValue;
	}

}
