using System;
using com.torvinex.servertime;

/// <summary>
/// Server time as the device's UTC clock plus the offset seen in the last server timestamp.
/// </summary>
public class BasicServerTime : IServerTime
{
	private long offsetMs;

	public void SetCurrentTime(long serverUnixUtcTime)
	{
		offsetMs = serverUnixUtcTime - DateUtils.DateTimeToUnixMs(DateTime.UtcNow);
	}

	public DateTime GetCurrentTime()
	{
		return DateTime.UtcNow.AddMilliseconds(offsetMs);
	}

	public DateTime ServerToLocalTime(DateTime serverTime)
	{
		return serverTime.AddMilliseconds(-offsetMs);
	}
}
