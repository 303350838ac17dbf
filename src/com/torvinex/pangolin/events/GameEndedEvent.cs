namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// The race is over and its results have been shown.
	/// </summary>
	public class GameEndedEvent
	{
		public GameSessionModel gameSessionModel;
	}
}
