namespace com.torvinex.rpc
{
	/// <summary>
	/// A command that a service queues and sends in a batch: it names its rpc, writes its request
	/// and reads its response or error.
	/// </summary>
	public interface IAuditCommand : INetworkCommand
	{
		new NetworkCall CallStatus { get; set; }

		int RpcTypeCode { get; }

		byte[] WriteRequest();

		void ReadResponse(byte[] body);

		/// <summary>
		/// True when the command handled the error itself.
		/// </summary>
		bool ReceivedError(RpcError error);
	}
}
