namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// A profile was loaded or created and is now the current one.
	/// </summary>
	public class LoadEvent
	{
		public PlayerProfile profile;
	}

	/// <summary>
	/// The current profile is about to be serialized.
	/// </summary>
	public class SaveEvent
	{
		public PlayerProfile profile;
	}
}
