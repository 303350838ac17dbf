namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// A chest award changed how many items of a boxed gacha have been handed out.
	/// </summary>
	public class BoxedGachaCountUpdatedEvent
	{
	}
}
