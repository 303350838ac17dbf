/// <summary>
/// The app's version.
/// </summary>
public static class GameVersion
{
	public const string Full = "1.35.1.5168";
}
