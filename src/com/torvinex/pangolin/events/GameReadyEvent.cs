namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// The race is created and waits to start.
	/// </summary>
	public class GameReadyEvent
	{
		public GameSessionModel gameSessionModel;
	}
}
