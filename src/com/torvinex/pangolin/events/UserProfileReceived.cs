using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// The server sent the player's profile.
	/// </summary>
	public class UserProfileReceived
	{
		public UserProfileTO profileTo;
	}
}
