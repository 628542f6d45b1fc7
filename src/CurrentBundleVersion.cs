/// <summary>
/// The app's bundle version, shown by UILabelVersion. It is the build's own version (the game
/// project's Version property), so it changes with the build and not in code.
/// </summary>
public static class CurrentBundleVersion
{
	public static readonly string version = typeof(CurrentBundleVersion).Assembly.GetName().Version.ToString(3);
}
