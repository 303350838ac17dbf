using System.Collections.Generic;
using com.torvinex.logger.logstash;

/// <summary>
/// Sets up the app's log and performance reporting.
/// </summary>
public static class LogSetup
{
	private static PerformanceAnalytics performanceAnalytics;

	public static void Init()
	{
		LogstashLogger.Instance = new LogstashLogger();
		performanceAnalytics = new PangolinPerformanceAnalytics();
	}

	public static void SendPerformanceData(string name, Dictionary<string, object> data)
	{
		performanceAnalytics.Send(name, data);
	}
}
