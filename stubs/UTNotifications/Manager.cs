// Stand-in for the UTNotifications plugin: no device notifications; each call logs all its values.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace UTNotifications
{
    public class ReceivedNotification
    {
    }

    public class Manager
    {
        public static readonly Manager Instance = new Manager();

        /// <summary>
        /// Nothing in this stub raises these events, unlike UTNotifications, which raises them for
        /// registration and for received or clicked notifications.
        /// </summary>
        public event Action<string, string> OnSendRegistrationId;
        public event Action<ReceivedNotification> OnNotificationClicked;
        public event Action<IList<ReceivedNotification>> OnNotificationsReceived;

        public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false)
        {
            Debug.Log("UTNotifications.Initialize " + willHandleReceivedNotifications + " " + startId + " " + incrementalId);
            return true;
        }

        public void SetNotificationsEnabled(bool enabled)
        {
            Debug.Log("UTNotifications.SetNotificationsEnabled " + enabled);
        }

        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null)
        {
            Debug.Log("UTNotifications.ScheduleNotification in " + triggerInSeconds + "s | " + title + " | " + text + " | " + id + " | " + notificationProfile);
        }

        public void ScheduleNotification(DateTime triggerDateTime, string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null)
        {
            Debug.Log("UTNotifications.ScheduleNotification at " + triggerDateTime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + " | " + title + " | " + text + " | " + id + " | " + notificationProfile);
        }
    }
}
