using System;

/// <summary>
/// Unix time conversions and countdown texts. Times of unspecified kind count as UTC; local times
/// are converted first.
/// </summary>
public static class DateUtils
{
	static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static long DateTimeToUnixMs(this DateTime dateTime)
	{
		return (ToUtc(dateTime) - UnixEpoch).Ticks / TimeSpan.TicksPerMillisecond;
	}

	public static int DateTimeToUnixSecs(DateTime dateTime)
	{
		return (int)Math.Floor((ToUtc(dateTime) - UnixEpoch).TotalSeconds);
	}

	public static int DateTimeToUnixDays(DateTime dateTime)
	{
		return (int)Math.Floor((ToUtc(dateTime) - UnixEpoch).TotalDays);
	}

	public static DateTime UnixMsToDateTime(long unixMs)
	{
		return UnixEpoch.AddMilliseconds(unixMs);
	}

	public static DateTime UnixSecondsToDateTime(long unixSeconds)
	{
		return UnixEpoch.AddSeconds(unixSeconds);
	}

	public static string CreateFriendlyTimeSpanString(int seconds, string expiredText)
	{
		return CreateFriendlyTimeSpanString(TimeSpan.FromSeconds(seconds), expiredText);
	}

	/// <summary>
	/// The two largest units, e.g. "2d 5h", "3h 12m", "4m 9s"; a span of zero or less gives
	/// expiredText. Without seconds, a span under an hour shows minutes only.
	/// </summary>
	public static string CreateFriendlyTimeSpanString(TimeSpan span, string expiredText = "", bool includeSeconds = true)
	{
		if (span.Ticks <= 0)
		{
			return expiredText;
		}

		if (span.Days > 0)
		{
			return string.Format("{0}d {1}h", span.Days, span.Hours);
		}
		if (span.Hours > 0)
		{
			return string.Format("{0}h {1}m", span.Hours, span.Minutes);
		}
		if (!includeSeconds)
		{
			return string.Format("{0}m", Math.Max(1, span.Minutes));
		}
		if (span.Minutes > 0)
		{
			return string.Format("{0}m {1}s", span.Minutes, span.Seconds);
		}
		return string.Format("{0}s", span.Seconds);
	}

	/// <summary>
	/// The largest unit only, e.g. "2d", "3h", "15m", "30s".
	/// </summary>
	public static string CreateShortTimeSpanString(TimeSpan span)
	{
		if (span.Days > 0)
		{
			return span.Days + "d";
		}
		if (span.Hours > 0)
		{
			return span.Hours + "h";
		}
		if (span.Minutes > 0)
		{
			return span.Minutes + "m";
		}
		return Math.Max(0, span.Seconds) + "s";
	}

	static DateTime ToUtc(DateTime dateTime)
	{
		return dateTime.Kind == DateTimeKind.Local ? dateTime.ToUniversalTime() : dateTime;
	}
}
