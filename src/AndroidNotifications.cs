/*
 * Schedules Android local notifications and keeps their ids in PlayerPrefs as one comma-separated
 * string, so ClearNotifications can cancel them even after a restart. Each id comes from a static
 * counter that is seeded with the current Unix time in seconds and incremented once per
 * notification. FinishedAddingNotifications calls PlayerPrefs.Save, writing the updated id list to
 * disk.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using SpaceApe.Logger;
using UnityEngine;

public class AndroidNotifications : INotifications
{
    /// <summary>
    /// Seeding with the current seconds value makes ids from a later run start above those of
    /// earlier runs, unless an earlier run issued more notifications than the seconds that have
    /// passed since.
    /// </summary>
    private static int idCounter = DateUtils.DateTimeToUnixSecs(DateTime.Now);
    private const string NOTIFICATION_ID_PREF = "spaceape.LocalNotificationIds";

    public AndroidNotifications() {}

    public void Register() {}

    public void ClearNotifications()
    {
        // Each stored id is cancelled before the preference key is deleted.
        foreach (var id in GetNotificationIds()) LocalNotification.CancelNotification(id);
        ClearNotificationIds();
    }

    public void EnqueueNotification(NotificationParameters notification)
    {
        int id = idCounter++;

        var notificationIds = GetNotificationIds();
        notificationIds.Add(id);
        SetNotificationIds(notificationIds);

        LocalNotification.SendNotification(
            id,
            notification.notificationTime - DateTime.UtcNow,
            notification.androidTitle,
            notification.androidBody,
            notification.backgroundColour,
            true,
            true,
            true,
            notification.bigIcon,
            notification.icon,
            null,
            "default",
            notification.trackingName,
            Array.ConvertAll(notification.actions, n => new LocalNotification.Action(n.identifier, Lang.Tran(n.title_id, null), null)
                {
                    Foreground = n.foreground,
                    Icon = n.icon
                })
            );
    }

    public void FinishedAddingNotifications()
    {
        PlayerPrefs.Save();
    }

    #region Helper

    private static void SetNotificationIds(List<int> notificationIds)
    {
        // For example, ids [5, 6] are stored as "5,6".
        PlayerPrefs.SetString(NOTIFICATION_ID_PREF, string.Join(",", notificationIds.Select(i => i.ToString()).ToArray()));
    }

    private static List<int> GetNotificationIds()
    {
        string idsStr = PlayerPrefs.GetString(NOTIFICATION_ID_PREF, string.Empty);

        if (string.IsNullOrEmpty(idsStr)) return new List<int>();

        // int.Parse throws FormatException if a stored entry is not a valid integer.
        return idsStr.Split(new[] {','}).Select(int.Parse).ToList();
    }

    private static void ClearNotificationIds()
    {
        PlayerPrefs.DeleteKey(NOTIFICATION_ID_PREF);
    }

    #endregion
}
