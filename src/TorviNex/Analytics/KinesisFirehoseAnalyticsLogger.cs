using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TorviNex.Analytics
{
	/// <summary>
	/// The event stream logger. It keeps its settings and records each event on the device, one line
	/// per event in persistentDataPath/AnalyticsEvents.log; no event leaves the device.
	/// </summary>
	public class KinesisFirehoseAnalyticsLogger : AnalyticsLogger<KinesisFirehoseAnalyticsLoggerSettings>
	{
		public const string RecordFileName = "AnalyticsEvents.log";

		public override void Init(KinesisFirehoseAnalyticsLoggerSettings settings, CommonObjectSchema schema)
		{
			base.Init(settings, schema);
			Debug.Log("Analytics: event stream logger for " + settings.AppId + " set up (local only)");
		}

		public override void LogEvent(string eventName, Dictionary<string, object> parameters)
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, object> pair in parameters)
			{
				parts.Add(pair.Key + "=" + pair.Value);
			}
			File.AppendAllText(Path.Combine(Application.persistentDataPath, RecordFileName), eventName + " " + string.Join(", ", parts.ToArray()) + "\n");
		}
	}
}
