namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// The player's own rank in the global leaderboard changed.
	/// </summary>
	public class GlobalLeaderboardMyPositionChanged
	{
	}
}
