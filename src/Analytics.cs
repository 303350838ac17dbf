using System;
using System.Collections.Generic;
using com.torvinex.logging;
using TorviNex.Analytics;
using UnityEngine;

/// <summary>
/// The analytics session: its id and start time, the player and connection state, and the
/// loggers that events go to.
/// </summary>
public class Analytics
{
	private static Analytics instance;

	public static BaseApplicationAnalytics ApplicationAnalytics { get; set; }

	public Guid SessionId { get; private set; }
	public DateTime SessionStartTime { get; private set; }

	public static Analytics GetInstance()
	{
		if (instance == null)
		{
			instance = new Analytics();
		}
		return instance;
	}

	public static void StartSession()
	{
		Analytics analytics = GetInstance();
		analytics.SessionId = Guid.NewGuid();
		analytics.SessionStartTime = DateTime.UtcNow;
		Debug.Log("Analytics: session " + analytics.SessionId + " started");
		PangolinAnalytics.TrackSessionStart();
	}

	public static void EndSession()
	{
		PangolinAnalytics.TrackSessionEnd();
		Debug.Log("Analytics: session " + GetInstance().SessionId + " ended");
	}

	public static void OnLoggedIn(string playerId)
	{
		Debug.Log("Analytics: player " + playerId);
	}

	public static void SetOnline(bool online)
	{
	}

	public static void AddSessionParameters(Dictionary<string, object> parameters)
	{
		Analytics analytics = GetInstance();
		parameters["session:session_id"] = analytics.SessionId.ToString();
		parameters["session:start_time"] = DateUtils.DateTimeToUnixMs(analytics.SessionStartTime);
	}

	public static void AddSessionEndParameters(Dictionary<string, object> parameters)
	{
		AddSessionParameters(parameters);
		parameters["session:end_time"] = DateUtils.DateTimeToUnixMs(DateTime.UtcNow);
	}

	/// <summary>
	/// Hands a built event, its name and its "section:field" parameters, on to every logger.
	/// </summary>
	public static void LogEvent(string eventName, Dictionary<string, object> parameters)
	{
		AnalyticsLoggerManager.instance.LogEvent(eventName, parameters);
	}

	/// <summary>
	/// Creates a logger of type TLogger with these settings and schema and adds it to the loggers.
	/// </summary>
	public static void AddLogger<TLogger, TSettings>(TSettings settings, CommonObjectSchema schema) where TLogger : AnalyticsLogger<TSettings>, new()
	{
		TLogger logger = new TLogger();
		logger.Init(settings, schema);
		AnalyticsLoggerManager.instance.Add(logger);
	}
}
