/*
 * Builds one line from an optional bracketed channel and the parts joined by spaces, then sends it
 * to the Unity log as info, warning or error. Error calls add the numeric code at the end.
 */
using UnityEngine;

/// <summary>
/// Channel logging to the engine log: the parts of a message are joined with spaces.
/// </summary>
public static class Logger
{
	public static void InfoCh(string channel, params object[] parts)
	{
		Debug.Log(Format(channel, parts));
	}

	public static void WarnCh(string channel, params object[] parts)
	{
		Debug.LogWarning(Format(channel, parts));
	}

	public static void ErrorCh(string channel, int code, params object[] parts)
	{
		Debug.LogError(Format(channel, parts) + " (error " + code + ")");
	}

	public static void Error(int code, params object[] parts)
	{
		Debug.LogError(Format(null, parts) + " (error " + code + ")");
	}

	private static string Format(string channel, object[] parts)
	{
		// With no channel the text starts empty, so the first part gets no leading space: channel
		// "net" with parts 1 and null gives "[net] 1 null".
		string text = string.IsNullOrEmpty(channel) ? string.Empty : "[" + channel + "]";
		if (parts != null)
		{
			foreach (object part in parts)
			{
				text += (text.Length > 0 ? " " : string.Empty) + (part == null ? "null" : part.ToString());
			}
		}
		return text;
	}
}
