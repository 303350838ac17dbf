using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// A chest is being awarded with these rewards.
	/// </summary>
	public class ChestAwardingEvent
	{
		public ChestTemplate ChestTemplate;
		public Reward[] Rewards;
		public bool UserInitiated;
	}
}
