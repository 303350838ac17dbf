using System.Collections.Generic;
using UnityEngine;

namespace com.torvinex.logging
{
	/// <summary>
	/// Holds the analytics loggers and tells them who is logged in.
	/// </summary>
	public class AnalyticsLoggerManager
	{
		public static readonly AnalyticsLoggerManager instance = new AnalyticsLoggerManager();

		private readonly List<object> loggers = new List<object>();

		public void Add(object logger)
		{
			loggers.Add(logger);
		}

		public void OnLoggedIn(string playerId, string appVersion)
		{
			Debug.Log("Analytics: " + loggers.Count + " logger(s), player " + playerId + ", app " + appVersion);
		}
	}
}
