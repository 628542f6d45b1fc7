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
		_uiTexture.fillAmount = GlobalVars.Instance? GlobalVars.Instance.GetOwnedPercentage(champion) : 0.0f;
	}

}
