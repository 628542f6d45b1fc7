/*
 * Labels a champion's pedestal: Update keeps it at the pedestal position plus offset, in edit mode
 * too, and the controller tints all child sprites through OnSelected and OnUnselected.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MyToysInfo : MonoBehaviour
{
	public Const.Champion champion;
	public GameObject pedestalGO;
	
	public Vector3 offset;
	
	UISprite[] sprites;
	
	public Color defaultColor = Color.white;
	public Color selectedColor = Color.yellow;
	
	
	
	void Awake()
	{
		sprites = GetComponentsInChildren<UISprite>();
	}
	
	public void OnUnselected()
	{
		for (int i = 0; i < sprites.Length; i++)
			sprites[i].color = defaultColor;
	}
	
	public void OnSelected()
	{
		for (int i = 0; i < sprites.Length; i++)
			sprites[i].color = selectedColor;
	}
	
	void Update()
	{
		if(pedestalGO)
			transform.position = pedestalGO.transform.position + offset;
	}
}
