namespace com.torvinex.rpc
{
	/// <summary>
	/// A command that a service sends at once, outside the queue.
	/// </summary>
	public interface IRpcCommand : INetworkCommand
	{
	}
}
