// Stand-in for the Android local notification plug-in (LocalNotification): keeps what is scheduled, shows nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The device's local notification scheduler. Keeps the scheduled notifications by id and logs
/// them; nothing reaches a notification tray here.
/// </summary>
public static class LocalNotification
{
	public class Action
	{
		public readonly string Identifier;
		public readonly string Title;
		public readonly MonoBehaviour Handler;
		public bool Foreground;
		public string Icon;

		public Action(string identifier, string title, MonoBehaviour handler)
		{
			Identifier = identifier;
			Title = title;
			Handler = handler;
		}
	}

	/// <summary>A notification as the plug-in was handed it, with the time it was due from.</summary>
	public class Notification
	{
		public DateTime Due;
		public string Title;
		public string Message;
		public string BigIcon;
		public string SmallIcon;
		public string Tag;
	}

	private static readonly Dictionary<int, Notification> scheduled = new Dictionary<int, Notification>();

	/// <summary>The notifications now waiting on the device, by id.</summary>
	public static IReadOnlyDictionary<int, Notification> Scheduled { get { return scheduled; } }

	public static void SendNotification(int id, TimeSpan delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, string smallIcon, string soundName, string channel, string tag, params Action[] actions)
	{
		scheduled[id] = new Notification { Due = DateTime.UtcNow + delay, Title = title, Message = message, BigIcon = bigIcon, SmallIcon = smallIcon, Tag = tag };
		Debug.Log("LocalNotification " + id + " " + tag + " in " + delay + ": " + title + " - " + message + " (icon " + smallIcon + ", big icon " + bigIcon + ")");
	}

	public static void CancelNotification(int id)
	{
		scheduled.Remove(id);
	}
}
