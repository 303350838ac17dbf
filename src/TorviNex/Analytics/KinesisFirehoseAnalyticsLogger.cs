using UnityEngine;

namespace TorviNex.Analytics
{
	/// <summary>
	/// The event stream logger. It keeps its settings and logs that it is set up; no event leaves
	/// the device.
	/// </summary>
	public class KinesisFirehoseAnalyticsLogger : AnalyticsLogger<KinesisFirehoseAnalyticsLoggerSettings>
	{
		public override void Init(KinesisFirehoseAnalyticsLoggerSettings settings, CommonObjectSchema schema)
		{
			base.Init(settings, schema);
			Debug.Log("Analytics: event stream logger for " + settings.AppId + " set up (local only)");
		}
	}
}
