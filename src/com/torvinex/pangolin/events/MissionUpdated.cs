/*
 * Six payload classes: three carry a PlayerMissions.MissionEntry, two a MissionRankTemplate, and
 * MissionRefreshFinished carries nothing.
 */
using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.events
{
	public class MissionUpdated
	{
		public PlayerMissions.MissionEntry mission;
	}

	public class MissionComplete
	{
		public PlayerMissions.MissionEntry mission;
	}

	public class MissionResolved
	{
		public PlayerMissions.MissionEntry mission;
	}

	public class MissionRankComplete
	{
		public MissionRankTemplate missionRank;
	}

	public class MissionRankStarted
	{
		public MissionRankTemplate missionRank;
	}

	/// <summary>
	/// Has no fields; only its type carries meaning.
	/// </summary>
	public class MissionRefreshFinished
	{
	}
}
