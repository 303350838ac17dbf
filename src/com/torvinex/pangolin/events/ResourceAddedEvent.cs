using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// Fired on a resource collection's bus after an amount was added (negative when spent).
	/// </summary>
	public class ResourceAddedEvent
	{
		public ResourceType type;
		public int delta;
	}

	/// <summary>
	/// Fired on a resource collection's bus after a resource got a new value.
	/// </summary>
	public class ResourceSetEvent
	{
		public ResourceType type;
		public int newValue;
	}

	/// <summary>
	/// Asks the currency displays to show a change, split into the granted and the bonus part.
	/// </summary>
	public class UpdateUICurrencyEvent
	{
		public ResourceType resourceType;
		public int delta;
		public int bonusDelta;
	}
}
