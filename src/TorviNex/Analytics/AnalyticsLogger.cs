using System.Collections.Generic;

namespace TorviNex.Analytics
{
	/// <summary>
	/// A destination for analytics events, set up with its settings and the event schemas.
	/// </summary>
	public abstract class AnalyticsLogger<TSettings> : IAnalyticsLogger
	{
		public virtual void Init(TSettings settings, CommonObjectSchema schema)
		{
		}

		public abstract void LogEvent(string eventName, Dictionary<string, object> parameters);
	}
}
