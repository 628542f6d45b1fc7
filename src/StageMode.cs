/// <summary>
/// The stage's three views: the fighter brief, the skin carousel and the upgrade panel.
/// </summary>
public enum StageMode
{
	CharacterBrief,
	Reskin,
	Upgrade
}
