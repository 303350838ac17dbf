using System;
using System.Collections;

namespace com.torvinex.rpc
{
	/// <summary>
	/// Asks the content service whether each config handle has a newer version and hands every
	/// download on as a ConfigLoader.
	/// </summary>
	public class CMSManager
	{
		private CMSService service;

		/// <summary>
		/// The player's registration timestamp, sent so the server can pick a config variant.
		/// </summary>
		public Func<long> GetPlayerRegistrationDate;

		public CMSManager(CMSService service)
		{
			this.service = service;
		}

		/// <summary>
		/// Needs the content service on the wire.
		/// </summary>
		public IEnumerator Fetch(IPangolinCoroutineRunner coroutineRunner, ConfigHandleBase[] handles, bool forceDownload, Action<ConfigLoader> onLoaded, Action onNoChange, Action<RpcError> onError)
		{
			throw new NotImplementedException();
		}
	}
}
