/*
 * The kinds of leaderboard; Global, the zero value, is the only one.
 */
namespace com.torvinex.pangolin.commands
{
	public enum LeaderboardType
	{
		Global,
	}
}
