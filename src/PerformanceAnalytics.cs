using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Performance measurements (start-up times, frame rates), logged with the common parameters and handed on to the loggers.
/// </summary>
public class PerformanceAnalytics
{
	public virtual void AddCommonParameters(Dictionary<string, object> parameters)
	{
	}

	public void Send(string name, Dictionary<string, object> data)
	{
		AddCommonParameters(data);
		List<string> parts = new List<string>();
		foreach (KeyValuePair<string, object> pair in data)
		{
			parts.Add(pair.Key + "=" + pair.Value);
		}
		Debug.Log("Performance " + name + ": " + string.Join(", ", parts.ToArray()));
		Analytics.LogEvent(name, data);
	}
}
