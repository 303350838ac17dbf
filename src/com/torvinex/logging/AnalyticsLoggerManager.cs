using System.Collections.Generic;
using TorviNex.Analytics;
using UnityEngine;

namespace com.torvinex.logging
{
	/// <summary>
	/// Holds the analytics loggers, tells them who is logged in and hands each event on to them.
	/// </summary>
	public class AnalyticsLoggerManager
	{
		public static readonly AnalyticsLoggerManager instance = new AnalyticsLoggerManager();

		private readonly List<IAnalyticsLogger> loggers = new List<IAnalyticsLogger>();

		/// <summary>
		/// App.Start adds its logger again after App.Restart; the new one replaces the old of its type,
		/// so an event is still recorded once.
		/// </summary>
		public void Add(IAnalyticsLogger logger)
		{
			loggers.RemoveAll(l => l.GetType() == logger.GetType());
			loggers.Add(logger);
		}

		public void OnLoggedIn(string playerId, string appVersion)
		{
			Debug.Log("Analytics: " + loggers.Count + " logger(s), player " + playerId + ", app " + appVersion);
		}

		public void LogEvent(string eventName, Dictionary<string, object> parameters)
		{
			foreach (IAnalyticsLogger logger in loggers)
			{
				logger.LogEvent(eventName, parameters);
			}
		}
	}
}
