/// <summary>
/// Which screen the UI shows.
/// </summary>
public enum UIStates
{
	None,
	Shop,
}
