using com.torvinex.servertime;

/// <summary>
/// The game's clock for server time. App picks the implementation at start, and every reply's
/// timestamp sets it.
/// </summary>
public static class ServerTime
{
	public static IServerTime Instance { get; set; }
}
