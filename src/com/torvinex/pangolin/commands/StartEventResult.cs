namespace com.torvinex.pangolin.commands
{
	/// <summary>
	/// The server's answer to a request to start a live event.
	/// </summary>
	public enum StartEventResult
	{
		Ok,
	}
}
