/// <summary>
/// Screen edges, used as indices into UIRadar's edge positions (Left 0, Right 1, Top 2, Bottom 3).
/// </summary>
public enum ScreenEdge
{
	Left = 0,
	Right,
	Top,
	Bottom
}
