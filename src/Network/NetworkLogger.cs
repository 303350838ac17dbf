using com.torvinex.network;
using UnityEngine;

namespace Network
{
	/// <summary>
	/// Writes the rpc services' network log to the game log.
	/// </summary>
	public class NetworkLogger : INetworkLoggable
	{
		public void LogNetwork(string message)
		{
			Debug.Log(message);
		}

		public void LogNetworkError(string message)
		{
			Debug.LogError(message);
		}
	}
}
