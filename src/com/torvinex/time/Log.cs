using UnityEngine;

namespace com.torvinex.time
{
	/// <summary>
	/// Log lines of the time library, tagged with their channel.
	/// </summary>
	public static class Log
	{
		public static void I(string channel, string message)
		{
			Debug.Log("[" + channel + "] " + message);
		}
	}
}
