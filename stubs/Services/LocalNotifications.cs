// Stand-in for the device's local notifications: scheduled notifications are logged and kept in a list.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Notifications
{
    /// <summary>
    /// Local notifications: Schedule logs the notification and keeps it in Scheduled; scheduling
    /// with an id already there replaces the earlier one.
    /// </summary>
    public static class LocalNotifications
    {
        public class Notification
        {
            public int id;
            public string text;
            public DateTime fireTime;
        }

        public static readonly List<Notification> Scheduled = new List<Notification>();

        public static void Schedule(int id, string text, DateTime fireTime)
        {
            Scheduled.RemoveAll(n => n.id == id);
            Scheduled.Add(new Notification { id = id, text = text, fireTime = fireTime });
            Debug.Log("Notifications: #" + id + " \"" + text + "\" at " + fireTime.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }
}
