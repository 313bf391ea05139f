/// <summary>
/// A local notification: its id, the day after install and the time of day when it fires, and its profile.
/// </summary>
public class NotificationData
{
    public int notifID;
    public int notifDay;
    public int notifHours;
    public int notifMinutes;
    public string notifProfile;
}
