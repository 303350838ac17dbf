using com.torvinex.rpc.userservice;

namespace com.torvinex.rpc
{
	/// <summary>
	/// A command of the user service: fills its part of the shared request and reads its part of
	/// the response.
	/// </summary>
	public abstract class AbstractUserServiceCommand : IRpcCommand
	{
		public UserService Service { get; set; }
		public NetworkCall CallStatus { get; set; }

		public abstract ReqRepType RpcType { get; }

		public abstract void PopulateRequest(BaseReq baseRequest);

		public abstract void HandleResponse(BaseResp response);

		/// <summary>
		/// Runs instead of the call when the services are mocked.
		/// </summary>
		public virtual void HandleMocked()
		{
		}
	}
}
