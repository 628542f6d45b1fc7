using UnityEngine;

public class ShieldCreator : MonoBehaviour 
{

	private ShieldController _shieldController;
	public Transform shieldBone;
	public Object shieldPrefab;
	public float scaleFactor = 3.5f; //scale shield according to size of fighter (depends on scale of gameObject)

	void Awake () 
	{
		// Each fighter gets its own shield on Awake, scaled by scaleFactor and parented to the
		// shield bone.
		GameObject shield = (GameObject)Instantiate(shieldPrefab);
		shield.transform.localScale = Vector3.one * scaleFactor;
		_shieldController = shield.GetComponentInChildren<ShieldController>();
		shield.name = name + "_shield";//rename by creating shield off of fighter (gameobject) name
		shield.transform.parent = shieldBone;
		shield.transform.localPosition = Vector3.zero;
	}

	public void ShowShieldFx()
	{
		_shieldController.ShowFx();
	}

	public void HideShieldFx()
	{
		_shieldController.HideFx();
	}
}
