namespace com.torvinex.rpc
{
	/// <summary>
	/// A service registered with RpcServices, which becomes its Parent. RpcServices lets it send
	/// what it has queued, hands it the replies addressed to it, and tells it when the connection
	/// is lost.
	/// </summary>
	public abstract class RpcService
	{
		public RpcServices Parent { get; internal set; }

		public abstract string ServiceName { get; }

		internal abstract void Flush();

		/// <summary>
		/// True while a sent message has not been answered.
		/// </summary>
		internal abstract bool IsAwaitingReply { get; }

		/// <summary>
		/// accepted is false when the gateway header refused the reply.
		/// </summary>
		internal abstract void Received(RpcMessage reply, bool accepted);

		/// <summary>
		/// Every call still queued or waiting for its reply fails.
		/// </summary>
		internal abstract void ConnectionLost();
	}
}
