using System.Collections.Generic;

namespace TorviNex.Analytics
{
	/// <summary>
	/// What the logger manager hands each event to, whatever the logger's settings type.
	/// </summary>
	public interface IAnalyticsLogger
	{
		void LogEvent(string eventName, Dictionary<string, object> parameters);
	}
}
