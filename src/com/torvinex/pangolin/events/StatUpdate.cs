using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// Fired once per scope whose stat value changed.
	/// </summary>
	public class StatUpdate
	{
		public StatType StatType;
		public StatScopeType TrackingScope;
		public long NewAmount;
		public long OldAmount;
	}
}
