namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// A race is about to be loaded.
	/// </summary>
	public class GameStartingEvent
	{
	}
}
