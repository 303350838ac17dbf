using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// Rewards granted by the server are to be applied and confirmed with it.
	/// </summary>
	public class ServerRewardClaimStartEvent
	{
		public Reward[] Rewards;
		public bool UserInitiated;
	}

	/// <summary>
	/// The server confirmed a reward claim; Rewards holds those it accepted, null when the claim
	/// failed and the profile was restored.
	/// </summary>
	public class ServerRewardClaimCompleteEvent
	{
		public Reward[] Rewards;
		public bool UserInitiated;
	}
}
