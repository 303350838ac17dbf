using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// A live event has started.
	/// </summary>
	public class EventStartedEvent
	{
		public EventEntryTO entry;
	}
}
