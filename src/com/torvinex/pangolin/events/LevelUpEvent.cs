namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// The player's level went up.
	/// </summary>
	public class LevelUpEvent
	{
		public int OldLevel;
		public int NewLevel;
	}
}
