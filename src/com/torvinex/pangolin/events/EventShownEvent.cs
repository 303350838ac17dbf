using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// A live event entered the log and is shown before it starts.
	/// </summary>
	public class EventShownEvent
	{
		public EventEntryTO entry;
	}

	/// <summary>
	/// A live event passed its hide date and left the log.
	/// </summary>
	public class EventHiddenEvent
	{
		public EventEntryTO entry;
	}
}
