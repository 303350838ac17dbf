using System;

namespace com.torvinex.servertime
{
	/// <summary>
	/// The server's clock as the client knows it; set from each reply's timestamp (Unix ms).
	/// </summary>
	public interface IServerTime
	{
		void SetCurrentTime(long serverUnixUtcTime);
		DateTime GetCurrentTime();
		DateTime ServerToLocalTime(DateTime serverTime);
	}
}
