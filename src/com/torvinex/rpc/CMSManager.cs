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
		/// One request per handle, sent as one batch; ends when all are answered (or the connection
		/// is lost). Each newer config goes to onLoaded, each server error to onError; onNoChange
		/// runs when every handle is current.
		/// </summary>
		public IEnumerator Fetch(IPangolinCoroutineRunner coroutineRunner, ConfigHandleBase[] handles, bool forceDownload, Action<ConfigLoader> onLoaded, Action onNoChange, Action<RpcError> onError)
		{
			long registrationDate = GetPlayerRegistrationDate != null ? GetPlayerRegistrationDate() : 0L;
			GetConfigCommand[] commands = new GetConfigCommand[handles.Length];
			for (int i = 0; i < handles.Length; i++) {
				commands[i] = new GetConfigCommand(handles[i], forceDownload, registrationDate);
				service.Queue(commands[i]);
			}

			while (!Array.TrueForAll(commands, cmd => cmd.IsFinished())) {
				yield return null;
			}

			bool noChange = true;
			foreach (GetConfigCommand cmd in commands) {
				if (cmd.Error != null) {
					noChange = false;
					if (onError != null) {
						onError(cmd.Error);
					}
				}
				else if (cmd.Loader != null) {
					noChange = false;
					onLoaded(cmd.Loader);
				}
			}
			if (noChange && onNoChange != null) {
				onNoChange();
			}
		}
	}
}
