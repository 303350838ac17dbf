using System;
using raksha;

namespace com.torvinex.rpc
{
	/// <summary>
	/// A typed request/response command: the subclass fills the request and handles the response
	/// of the rpc its RpcTypeCode names.
	/// </summary>
	public abstract class AbstractRpcCommand<ReqType, RespType> : IAuditCommand, IRpcCommand
		where ReqType : ProtoItem, new()
		where RespType : ProtoItem
	{
		public NetworkCall CallStatus { get; set; }

		public abstract int RpcTypeCode { get; }

		protected abstract void PopulateRequest(ReqType request);

		protected abstract void HandleResponse(RespType response);

		/// <summary>
		/// True when the command handled the error itself; false passes it to the services'
		/// handler.
		/// </summary>
		public virtual bool ReceivedError(RpcError error)
		{
			return false;
		}

		public byte[] WriteRequest()
		{
			ReqType request = new ReqType();
			PopulateRequest(request);
			return request.ToBytes();
		}

		public void ReadResponse(byte[] body)
		{
			RespType response = (RespType) Activator.CreateInstance(typeof(RespType));
			new ProtoInput(body ?? new byte[0], null).ReadInto(response);
			HandleResponse(response);
		}
	}
}
