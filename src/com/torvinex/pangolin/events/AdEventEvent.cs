using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// A video event (rewarded video or interstitial) was triggered for the player.
	/// </summary>
	public class AdEventEvent
	{
		public VideoEntryTO VideoEntry;
		public VideoEventTemplate VideoEvent;
	}
}
