namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// The player's name or profile image changed.
	/// </summary>
	public class PlayerDetailsChangedEvent
	{
		public PlayerProfile PlayerProfile;
	}
}
