namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// The player's permanent buffs changed.
	/// </summary>
	public class BuffsChangedEvent
	{
	}
}
