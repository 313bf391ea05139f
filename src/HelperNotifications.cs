/*
 * On start, initializes the UTNotifications manager, hooks its callbacks to logging handlers, then
 * schedules each entry of Constants.notifications. Ids already scheduled are kept as a
 * '#'-separated string under ppKeyNotifications, so later launches skip them. Titles and messages
 * come from Localization keys built from the notification id.
 */
using System.Collections.Generic;
using UnityEngine;

public class HelperNotifications : MonoBehaviour
{
    public bool _notificationsEnabled = true;

    void Start ()
    {
        Initialize();
    }

    void Initialize()
    {
        UTNotifications.Manager notificationManager = UTNotifications.Manager.Instance;
        notificationManager.OnSendRegistrationId += SendRegistrationId;
        notificationManager.OnNotificationClicked += OnNotificationClicked;
        notificationManager.OnNotificationsReceived += OnNotificationsReceived;
        bool success = notificationManager.Initialize(true, 0, false);
        if (success)
        {
            // Disable/Enable notifications on start. Notifications are enabled by default.
            UTNotifications.Manager.Instance.SetNotificationsEnabled(_notificationsEnabled);
			// Scheduling runs only after a successful initialization, so nothing is queued or
			// recorded when the manager fails to start.
			SetUpNotifications();

        }
        else
        {
            Debug.Log("UTNotifications not initialized !");
        }
    }

	void SetUpNotifications()
	{
		// Stores an empty list on first run so the read below has a saved value.
		if (!PlayerPrefs.HasKey ("ppKeyNotifications"))
			HelperPlayerPrefs.SetString ("ppKeyNotifications", string.Empty);
		string notificationsFired = HelperPlayerPrefs.GetString("ppKeyNotifications");
		// For example, "1#2#" splits into "1", "2" and a trailing empty entry that matches no id.
		string[] notifIDs = notificationsFired.Split ('#');

		System.DateTime currentDate = System.DateTime.Now;
		System.DateTime dateNotif;

		foreach (NotificationData notif in Constants.notifications)
		{
			if (System.Array.IndexOf (notifIDs, notif.notifID.ToString()) < 0) 
			{
				// Takes today's date at the entry's hour and minute, then adds notifDay days. For
				// example, day 2 at 18:30, launched on the 5th, gives the 7th at 18:30. The hour
				// must be 0 to 23 and the minute 0 to 59, or the DateTime constructor throws.
				dateNotif = new System.DateTime (currentDate.Year, currentDate.Month, currentDate.Day, notif.notifHours, notif.notifMinutes, 0);
				dateNotif = dateNotif.AddDays (notif.notifDay);
				ScheduleNotification (notif.notifID, dateNotif, notif.notifProfile);

				// The list is saved after each entry, so an id is recorded as soon as it is
				// scheduled.
				notificationsFired = notificationsFired + notif.notifID + "#";
				HelperPlayerPrefs.SetString ("ppKeyNotifications", notificationsFired);
			}
		}
	}

    void SendRegistrationId(string providerName, string registrationId)
    {
        Debug.Log(">> SendRegistrationId " + providerName + "   -   " + registrationId);
    }

    void OnNotificationClicked(UTNotifications.ReceivedNotification notification)
    {
        Debug.Log(">> OnNotificationClicked " + notification);
    }

    void OnNotificationsReceived(IList<UTNotifications.ReceivedNotification> receivedNotifications)
    {
        Debug.Log(">> OnNotificationsReceived " + receivedNotifications);
    }

	/// <summary>
	/// Passes the integer time unchanged to the manager. The text keys take the form
	/// ui.notificationTitle plus the id, e.g. ui.notificationTitle3.
	/// </summary>
	public void ScheduleNotification (int notificationID, int time, string profile)
	{
		UTNotifications.Manager.Instance.ScheduleNotification (time, Localization.GetText ("ui.notificationTitle" + notificationID),
			Localization.GetText ("ui.notificationMessage" + notificationID), notificationID, null, profile);
	}

	public void ScheduleNotification (int notificationID, System.DateTime time, string profile)
	{
		Debug.Log (">> Add Notification " + notificationID + " : " + time);
		UTNotifications.Manager.Instance.ScheduleNotification (time, Localization.GetText ("ui.notificationTitle" + notificationID),
			Localization.GetText ("ui.notificationMessage" + notificationID), notificationID, null, profile);
	}
}
