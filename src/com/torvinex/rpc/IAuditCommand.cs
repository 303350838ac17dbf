namespace com.torvinex.rpc
{
	/// <summary>
	/// A command that a service queues and sends in a batch.
	/// </summary>
	public interface IAuditCommand : INetworkCommand
	{
	}
}
