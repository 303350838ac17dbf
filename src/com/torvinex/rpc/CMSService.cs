using com.torvinex.cms;

namespace com.torvinex.rpc
{
	/// <summary>
	/// The content service that serves config updates; the game fills the per-request headers.
	/// </summary>
	public abstract class CMSService : AbstractRpcService<BatchRequestHeader, BatchResponseHeader, RequestHeader, ResponseHeader>
	{
		public override string ServiceName
		{
			get
			{
				return "cms";
			}
		}

		protected override void PopulateBatchRequestHeader(BatchRequestHeader header)
		{
		}

		protected override bool ReceivedBatchResponseHeader(BatchResponseHeader header)
		{
			return true;
		}

		protected override bool ReceivedResponseHeader(ResponseHeader header)
		{
			return true;
		}
	}
}
