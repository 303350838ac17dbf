using raksha;
using com.torvinex.network;

namespace com.torvinex.rpc
{
	/// <summary>
	/// A service whose commands travel in batches: each batch and each request inside it carries a
	/// header the subclass fills, each reply a header it checks.
	/// </summary>
	public abstract class AbstractRpcService<BatchRequestHeaderType, BatchResponseHeaderType, RequestHeaderType, ResponseHeaderType> : RpcService
		where BatchRequestHeaderType : ProtoItem, new()
		where BatchResponseHeaderType : ProtoItem, new()
		where RequestHeaderType : ProtoItem, new()
		where ResponseHeaderType : ProtoItem, new()
	{
		public static INetworkLoggable NetworkLogger { get; set; }

		protected abstract void PopulateBatchRequestHeader(BatchRequestHeaderType header);

		protected abstract bool ReceivedBatchResponseHeader(BatchResponseHeaderType header);

		protected abstract void PopulatePreRequestHeader(RequestHeaderType header, IAuditCommand cmd);

		protected abstract void PopulatePostRequestHeader(RequestHeaderType header, IAuditCommand cmd);

		protected abstract bool ReceivedResponseHeader(ResponseHeaderType header);

		/// <summary>
		/// Adds the command to the next batch. Needs the transport.
		/// </summary>
		public virtual void Queue(IAuditCommand cmd)
		{
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Sends the command on its own. Needs the transport.
		/// </summary>
		public virtual void Execute(IRpcCommand cmd)
		{
			throw new System.NotImplementedException();
		}
	}
}
