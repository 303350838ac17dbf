/*
 * Rebuilds the device's queue of local notifications from game config, at most once per 30-second
 * window. Service is polled and, once its deadline passes, starts RescheduleAll as a profiled
 * coroutine and moves the deadline forward. RescheduleAll clears what is queued, waits one frame,
 * works out a time for each configured notification, and passes each time it finds to
 * ScheduleNotification. ScheduleNotification picks a random payload and enqueues its translated
 * text. The random generator is static state that is created the first time something is
 * scheduled.
 */
using System;
using System.Collections;
using CmsService;
using com.torvinex.pangolin.config;
using UnityEngine;

public class PangolinNotifications
{
    /// <summary>
    /// Created by ScheduleNotification on first use, seeded from the UTC tick count, and shared by
    /// all later calls.
    /// </summary>
    private static SARandom random;
    /// <summary>
    /// The first reschedule becomes due 30 seconds after the static fields are initialised; this
    /// deadline uses the local clock.
    /// </summary>
    private static DateTime nextCheck = DateTime.Now.AddSeconds(30);

    public static void Service()
    {
        if (DateTime.Now > nextCheck)
        {
            // The deadline is moved only after the coroutine starts, so each expired window starts
            // exactly one reschedule pass.
            App.Instance.StartProfiledCoroutine("RescheduleNotifications", RescheduleAll());
            nextCheck = DateTime.Now.AddSeconds(30);
        }
    }

    public static IEnumerator RescheduleAll()
    {
        // Clearing first makes each pass replace the whole queue, so earlier entries are not left
        // beside the new ones.
        Notifications.ClearLocalNotifications();
        yield return null;

        foreach (var notification in GameConfigHandler.Instance.Data.LocalNotifications)
        {
            // Stays null for an unhandled type or a failed condition, and that entry is then
            // skipped.
            DateTime? notificationTime = null;

            switch (notification.eventType)
            {
                case LocalNotificationType.Constant:
                    // For example, an offset of 3600 schedules the notification one hour after
                    // this pass.
                    notificationTime = DateTime.UtcNow.AddSeconds(notification.offset);
                    break;
                case LocalNotificationType.KeyRecharge:
                    if (App.HasProfile)
                    {
                        DateTime time = App.Instance.Profile.Resources.CalculateTimeKeysRecharged();
                        time = ServerTime.Instance.ServerToLocalTime(time);
                        // A recharge time that has already passed schedules nothing; the offset is
                        // added only after this check.
                        if (time.Ticks > DateTime.UtcNow.Ticks)
                        {
                            notificationTime =  time.AddSeconds(notification.offset);
                        }
                    }
                    break;
                case LocalNotificationType.JobRecharge:
                    if (App.HasProfile)
                    {
                        DateTime time = App.Instance.Profile.Missions.CalculateTimeJobsRecharged();
                        time = ServerTime.Instance.ServerToLocalTime(time);
                        if (time.Ticks > DateTime.UtcNow.Ticks)
                        {
                            notificationTime = time.AddSeconds(notification.offset);
                        }
                    }
                    break;
                case LocalNotificationType.ShopItemExpiry:
                    if (App.HasProfile)
                    {
                        DateTime time = App.Instance.Profile.Shop.GetNextExpiryTime();
                        // DateTime.MaxValue marks that nothing expires, and adding seconds to it
                        // would throw, so the offset is applied only below it.
                        var adjustedTime = time < DateTime.MaxValue ? time.AddSeconds(notification.offset) : time;
                        if (adjustedTime > DateTime.UtcNow && time < DateTime.MaxValue)
                        {
                            notificationTime = time.AddSeconds(notification.offset);
                            App.Instance.Profile.Shop.SetNextOfferNotificationTime(notificationTime.Value);
                        }
                        else
                        {
                            App.Instance.Profile.Shop.ResetNextOfferNotificationTime();
                        }
                    }
                    break;
            }

            if (notificationTime.HasValue)
            {
                ScheduleNotification(notification, notificationTime.Value);
            }
        }
    }

    public static void ScheduleNotification(LocalNotificationConfig config, DateTime notificationTime)
    {
        if (random == null)
        {
            var ticks = DateTime.UtcNow.Ticks;
            // The explicit cast keeps the low 32 bits of the tick count, in the default unchecked
            // context.
            random = new SARandom(new [] {(int) ticks});
        }

        var parameters = new NotificationParameters();
        parameters.notificationTime = notificationTime;

        // A payload is drawn on every call, so each reschedule may choose different text for the
        // same config entry.
        LocalNotificationPayload payload = random.PickOne<LocalNotificationPayload>(config.payloads);
        if (payload != null)
        {
            parameters.androidBody = Lang.Tran(payload.androidBody);
            parameters.androidTitle = Lang.Tran(payload.androidHeadline);
            parameters.trackingName = config.id;
            parameters.iosBody = Lang.Tran(payload.iosBody);
            parameters.icon = payload.icon;
            parameters.bigIcon = payload.icon;
            parameters.backgroundColour = payload.backgroundColour.GetColor32FromHexString();
            parameters.actions = payload.actions;

            Notifications.EnqueueNotification(parameters);
        }
        else
        {
            // With no payload, nothing is enqueued and only a warning is logged.
            Logger.WarnCh("DeviceNotifications", "ScheduleNotification", parameters, "no payload");
        }
    }
}
