/*
 * Wraps Unity's local notification service. ScheduleLocalNotification tags each notification with
 * an id in userInfo, and CancelScheduledLocalNotification removes every pending one with that id.
 * While OnGame is false, Update cancels and reschedules the five return reminders once per minute
 * of unscaled time. Their countdowns therefore restart while the app stays open outside a game.
 * Scheduling is skipped when GlobalVars exists and its notification setting is off.
 */
using UnityEngine;

public class NotificationMgr : MonoBehaviour 
{
	#region vars

    //singleton
    private static NotificationMgr _instance;

    /// <summary>
    /// The number of seconds between reminder refreshes.
    /// </summary>
    private static float POLL_UPDATE_PERIOD = 60; // 1 min

	private bool _onGame = false;
	/// <summary>
	/// The first refresh comes one period after start, not immediately.
	/// </summary>
	private float nextUpdateTime = POLL_UPDATE_PERIOD;

	#endregion

	#region properties

    public static NotificationMgr Instance
    {
		get { return _instance; }
    }

    #endregion

    #region main loop

    void Awake()
    {
		_instance = this;
    }

    public bool OnGame
    {
		// While this is true, Update skips the refresh. The countdown still runs, so the first
		// frame after it turns false refreshes if a period has passed.
		set { _onGame = value; }
    }

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

	void Update ()
	{
		// Uses unscaled time, so the period is unaffected by changes to Time.timeScale such as
		// those RunnerCollider makes.
		nextUpdateTime -= Time.unscaledDeltaTime;
		if (nextUpdateTime <= 0 && !_onGame) // Only if we're not in game
		{
			// Cancel comes before add because each add creates a new entry under the same id
			// rather than replacing the old one.
			CancelScheduledLocalNotification(BOTNotifications.GetComeBackId());
			// 8 × 60 × 60 = 28800 seconds.
			BOTNotifications.AddNotificationComeBack(8 * 60 * 60); // 8 hours

			CancelScheduledLocalNotification(BOTNotifications.GetDay2Id());
			BOTNotifications.AddNotificationDay2(2 * 24 * 60 * 60); // 2 days

			CancelScheduledLocalNotification(BOTNotifications.GetDay7Id());
			BOTNotifications.AddNotificationDay7(7 * 24 * 60 * 60); // 7 days

			CancelScheduledLocalNotification(BOTNotifications.GetDay15Id());
			BOTNotifications.AddNotificationDay15(15 * 24 * 60 * 60); // 15 days

			CancelScheduledLocalNotification(BOTNotifications.GetDay30Id());
			BOTNotifications.AddNotificationDay30(30 * 24 * 60 * 60); // 30 days

			// The countdown resets only after a refresh has run.
			nextUpdateTime = POLL_UPDATE_PERIOD;
		}
	}

	/// <summary>
	/// Schedules a device notification waitSecs from now; the id rides in userInfo so the cancel
	/// below can find it.
	/// </summary>
	public static void ScheduleLocalNotification(string body, int waitSecs, string id, string action = "", int badgeCount=-1, string sound= "", string launchImage="")
	{
		// A missing GlobalVars does not block scheduling. Only an existing one with the setting
		// off does.
		if (GlobalVars.Instance && !GlobalVars.Instance.SettingsNotifications)
			return;
		LocalNotification notification = new LocalNotification();
		// The fire date is taken from the device's local clock.
		notification.fireDate = System.DateTime.Now.AddSeconds(waitSecs);
		notification.alertBody = body;
		notification.alertAction = action;
		notification.applicationIconBadgeNumber = badgeCount;
		notification.soundName = sound;
		notification.alertLaunchImage = launchImage;
		System.Collections.Hashtable userInfo = new System.Collections.Hashtable();
		userInfo["id"] = id;
		notification.userInfo = userInfo;
		NotificationServices.ScheduleLocalNotification(notification);
	}

	public static void CancelScheduledLocalNotification(string id)
	{
		foreach (LocalNotification notification in NotificationServices.scheduledLocalNotifications)
		{
			// Notifications without userInfo are skipped.
			if (notification.userInfo != null && (string)notification.userInfo["id"] == id)
			{
				NotificationServices.CancelLocalNotification(notification);
			}
		}
	}
    #endregion
}
