using System.Collections.Generic;
using UnityEngine;

namespace com.torvinex.logger.logstash
{
	/// <summary>
	/// Sends log messages with the player's standard fields. Messages go to the engine log; there is
	/// no log server here.
	/// </summary>
	public class LogstashLogger
	{
		public static LogstashLogger Instance { get; set; }

		private readonly Queue<string> pending = new Queue<string>();

		public void SendWithStandardFields(string message)
		{
			Dictionary<string, object> fields = new Dictionary<string, object>();
			PangolinAnalytics.AddClientParameters(fields);
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, object> pair in fields)
			{
				parts.Add(pair.Key + "=" + pair.Value);
			}
			pending.Enqueue(message + " " + string.Join(", ", parts.ToArray()));
		}

		/// <summary>
		/// Writes out the messages queued since the last call.
		/// </summary>
		public void Service()
		{
			while (pending.Count > 0)
			{
				Debug.Log("Logstash: " + pending.Dequeue());
			}
		}
	}
}
