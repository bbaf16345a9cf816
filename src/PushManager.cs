using Services;

/// <summary>
/// Local push: reminders scheduled on the phone while the game is away (the notification's id is
/// its PushID), and the ones the phone has delivered since they were last cleared.
/// </summary>
public class PushManager
{
    public enum PushID
    {
        FullOfAdventureStamina = 1,
        FullOfSurvivalStamina,
        RetensionRewardStomjin,
        RetensionRewardCaroline,
        RetensionRewardGold,
    }

    static PushManager _instance;
    public static PushManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new PushManager();
            return _instance;
        }
    }

    public bool NotificationReceived
    {
        get { return LocalNotifications.AnyReceived; }
    }

    public void CreateScheduledNotifications(int a_nSeconds, string a_strTitle, string a_strText, PushID a_eID)
    {
        LocalNotifications.Schedule((int)a_eID, a_nSeconds, a_strTitle, a_strText);
    }

    public void CancelAllNotifications()
    {
        LocalNotifications.CancelAll();
    }

    public bool CheckReceivedNotification(PushID a_eID)
    {
        return LocalNotifications.WasReceived((int)a_eID);
    }

    public void ClearReceivedNotification()
    {
        LocalNotifications.ClearReceived();
    }
}
