using System;
using Notifications;
using UnityEngine;

/// <summary>
/// Schedules the game's local notifications.
/// </summary>
public class PushNotificationManager : MonoBehaviour
{
    /// <summary>
    /// One id for the gacha reminder, so a new one replaces the earlier.
    /// </summary>
    private const int GachaNotificationId = 1;

    /// <summary>
    /// Schedules the gacha reminder with that text at now + delay.
    /// </summary>
    public void GachaShedule(TimeSpan delay, string text)
    {
        LocalNotifications.Schedule(GachaNotificationId, text, DateTime.Now + delay);
    }
}
