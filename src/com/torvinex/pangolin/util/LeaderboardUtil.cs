using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.util
{
	/// <summary>
	/// The name a leaderboard shows for an entry.
	/// </summary>
	public static class LeaderboardUtil
	{
		public static string GetName(LeagueRoomEntryModel entry)
		{
			return entry.Name;
		}

		/// <summary>
		/// The sanitised name when the server sent one, otherwise the name as entered.
		/// </summary>
		public static string GetName(LeagueRoomEntryTO entry)
		{
			if (!string.IsNullOrEmpty(entry.PlayerInfo.SanitisedName))
			{
				return entry.PlayerInfo.SanitisedName;
			}
			return entry.PlayerInfo.Name;
		}
	}
}
