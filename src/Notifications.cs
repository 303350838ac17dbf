/*
 * Static front for device notifications that forwards each call to one platform implementation
 * chosen once in the static constructor. Outside the editor that implementation is
 * AndroidNotifications. In the editor none is created, so every call quietly does nothing.
 * NotificationParameters carries the text, icons, colour, time and actions for one notification
 * that callers enqueue before calling FinishedAddingNotifications.
 */
using System.Diagnostics;
using com.torvinex.pangolin.config;
using UnityEngine;

public class NotificationParameters
{
	public string trackingName;

	public string iosBody;

	public string androidTitle;

	public string androidBody;

	public string icon;

	public string bigIcon;

	public string image;

	public Color32 backgroundColour;

	public System.DateTime notificationTime;

	public LocalNotificationAction[] actions;
}

public static class Notifications
{
    private static INotifications instance;

    static Notifications()
    {
        // Leaving instance null in the editor is what turns each public method below into a no-op
        // there.
        if (!Application.isEditor)
        {
            instance = new AndroidNotifications();
        }
    }

    public static void Register()
    {
        if (instance != null)
        {
            instance.Register();
        }
    }

    public static void ClearLocalNotifications()
    {
        if (instance != null)
        {
            instance.ClearNotifications();
        }
    }

    public static void EnqueueNotification(NotificationParameters notification)
    {
        if (instance != null)
        {
            instance.EnqueueNotification(notification);
        }
    }

    public static void FinishedAddingNotifications()
    {
        if (instance != null)
        {
            instance.FinishedAddingNotifications();
        }
    }

    /// <summary>
    /// Calls to this method are dropped from builds unless the DEVICE_NOTIFICATIONS_LOGGING symbol
    /// is defined.
    /// </summary>
    [Conditional("DEVICE_NOTIFICATIONS_LOGGING")]
    private static void DebugLog(string channel, params object[] objects)
    {
    }
}
