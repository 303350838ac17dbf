/*
 * Builds one content-service config request from a handle's name, version and preferred variant,
 * plus the caller's registration date and force flag. It turns the reply into a ConfigLoader only
 * when the reply carries a config, and keeps a server error in Error instead.
 */
using com.torvinex.cms;

namespace com.torvinex.rpc
{
	/// <summary>
	/// Asks the content service for one config handle's newest version; Loader holds the newer
	/// config when there is one, Error the server's error.
	/// </summary>
	public class GetConfigCommand : AbstractRpcCommand<GetConfigReq, GetConfigResp>
	{
		public const int RpcCode = 1;

		private readonly ConfigHandleBase handle;
		private readonly bool forceDownload;
		private readonly long registrationDate;

		public ConfigLoader Loader { get; private set; }
		public RpcError Error { get; private set; }

		public GetConfigCommand(ConfigHandleBase handle, bool forceDownload, long registrationDate)
		{
			this.handle = handle;
			this.forceDownload = forceDownload;
			this.registrationDate = registrationDate;
		}

		public override int RpcTypeCode { get { return RpcCode; } }

		protected override void PopulateRequest(GetConfigReq request)
		{
			request.type = handle.Name;
			request.version = handle.Version;
			request.variant = handle.PreferredVariant;
			request.registrationDate = registrationDate;
			request.forceDownload = forceDownload;
		}

		/// <summary>
		/// A reply without a config leaves Loader null, which CMSManager counts as no change when
		/// Error is null too.
		/// </summary>
		protected override void HandleResponse(GetConfigResp response)
		{
			if (response.config != null) {
				Loader = new ConfigLoader(handle,
					new ConfigLoader.Info { type = handle.Name, version = handle.Version },
					new ConfigLoader.Info { type = response.type, version = response.version },
					response.config);
			}
		}

		/// <summary>
		/// Returning true marks the error as taken care of here; CMSManager later passes it to
		/// onError.
		/// </summary>
		public override bool ReceivedError(RpcError error)
		{
			Error = error;
			return true;
		}
	}
}
