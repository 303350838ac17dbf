using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// A row of the global leaderboard (zero-based globalIndex) was loaded or changed.
	/// </summary>
	public class GlobalLeaderboardEntryUpdated
	{
		public int globalIndex;
		public LeagueRoomEntryTO entry;
	}
}
