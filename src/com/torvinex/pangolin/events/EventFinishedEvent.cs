using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// A live event has finished.
	/// </summary>
	public class EventFinishedEvent
	{
		public EventEntryTO entry;
	}
}
