// Stand-in for NGUI's UILabel: a widget holding text and its effect color.
using UnityEngine;

public class UILabel : UIWidget
{
	string textF = "";

	public string text
	{
		get { return textF; }
		set { textF = value ?? ""; }
	}

	public Color effectColor { get; set; } = Color.black;
}
