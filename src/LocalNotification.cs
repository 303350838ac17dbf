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

	private static readonly Dictionary<int, string> scheduled = new Dictionary<int, string>();

	public static void SendNotification(int id, TimeSpan delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, string smallIcon, string soundName, string channel, string tag, params Action[] actions)
	{
		scheduled[id] = title;
		Debug.Log("LocalNotification " + id + " in " + delay + ": " + title + " - " + message);
	}

	public static void CancelNotification(int id)
	{
		scheduled.Remove(id);
	}
}
