// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications), written from the game's calls: scheduled notifications are kept in a list.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell }

    public static class NotificationManager
    {
        public static readonly List<(TimeSpan Delay, string Title, string Message)> Scheduled = new List<(TimeSpan, string, string)>();

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            Scheduled.Add((delay, title, message));
            Debug.Log("[Notification] in " + delay + ": " + title + ": " + message);
            // The plugin returns a notification id; here it is the list's count, so ids start
            // again at 1 after CancelAll.
            return Scheduled.Count;
        }

        public static void CancelAll() => Scheduled.Clear();
    }
}
