using UnityEngine;

/// <summary>
/// Schedules reminders when the app goes to the background. It cancels them on return and at
/// startup.
/// </summary>
public class LocalPushNotificationManager: MonoBehaviour
{
    /// <summary>
    /// Must be at least the highest id that RegisterNotifications uses, 5, so every reminder is
    /// cancelled.
    /// </summary>
    private int totalNotifications = 5;
    private string gameName = "Halloween Sniper: Scary Zombies";
    // Use this for initialization
    void Awake()
    {
        ClearNotifications();
    }

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// paused is true when the app goes to the background.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if(paused)
        {
            RegisterNotifications();
        }
        else
        {
             ClearNotifications();
        }
    }

    void RegisterNotifications()
    {
        // Ids count up from 1. With energy already full, the energy reminder is skipped and the
        // rest use ids 1 to 4.
        int notiId = 1;

        if (SingeltonBase<EnergyManagerNew>.Instance.SecsToMaxEnergy() > 0)
        {
            // Seconds are truncated to whole seconds, then converted to milliseconds.
            LocalNotification.SendNotification(notiId, (long)((int)SingeltonBase<EnergyManagerNew>.Instance.SecsToMaxEnergy()*1000), gameName, "Energy Refilled!! Come back and snipe out the enemies", Color.gray, true, true, true, "app_icon", null, "default");
            notiId++;
        }

        // Fires an hour before the offer ends, counted in whole hours. Example: 5.7 hours left
        // gives 4 hours, which is 14,400,000 ms. Under two hours left, or no offer running, it is
        // skipped like the energy reminder.
        int offerReminderHours = (int)(SingeltonBase<SmartDiscountManager>.Instance.RemainingOfferTime().TotalHours-1);
        if (offerReminderHours > 0)
        {
            LocalNotification.SendNotification(notiId, (long)(offerReminderHours*3600 * 1000), gameName, "Hurry Up!! Special offer is about to end", Color.gray, true, true, true, "app_icon", null, "default");
            notiId++;
        }
      
        // Mission reminders come after 2, 3 and 7 days. Two days is 172,800,000 ms.
        LocalNotification.SendNotification(notiId, 2 * 24 * 3600*1000, gameName, string.Format("Seems to be stuck at Mission {0}", SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel), Color.gray, true, true, true, "app_icon", null, "default");
        notiId++;

        LocalNotification.SendNotification(notiId, 3*24*3600*1000, gameName, string.Format("Seems to be stuck at Mission {0}", SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel), Color.gray, true, true, true, "app_icon", null, "default");
        notiId++;

        LocalNotification.SendNotification(notiId, 7 * 24 * 3600 * 1000, gameName, string.Format("Seems to be stuck at Mission {0}", SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel), Color.gray, true, true, true, "app_icon", null, "default");
    }

    void ClearNotifications()
    {

        for (var i = 1; i <= totalNotifications; ++i)
        {
            LocalNotification.CancelNotification(i);
        }
        LocalNotification.ClearNotifications();
    }
}
