/// <summary>
/// Steps of the radar gesture, in play order: the vertical line sweeps, then the horizontal one,
/// then the crosshair is tested. Init is the default (0).
/// </summary>
public enum RadarState
{
	Init = 0,
	VerticalLine,
	HorizontalLine,
	Target,
	Finished
}
