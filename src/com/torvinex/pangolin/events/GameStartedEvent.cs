namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// The race has started.
	/// </summary>
	public class GameStartedEvent
	{
		public GameSessionModel gameSessionModel;
	}
}
