/*
 * Builds the message text and id for each kind of device reminder the game sends, then passes both
 * to NotificationMgr.ScheduleLocalNotification with an empty action and a badge count of 1. Each
 * id comes from a getter, and NotificationMgr uses the same getters when it cancels. That keeps
 * scheduling and cancelling matched to the same string. Every scheduling method returns without
 * scheduling when waitSecs is 0. A static instance is set in Awake, but the static helpers never
 * read it.
 */
using UnityEngine;

public class BOTNotifications : MonoBehaviour
{
	#region vars

    //singleton
    private static BOTNotifications _instance;

    #endregion

    #region properties

    public static BOTNotifications Instance
    {
		get { return _instance; }
    }
	#endregion

	#region main loop

    void Awake()
    {
		// The last instance to run Awake is the one Instance returns. Before any Awake has run, it
		// is null.
		_instance = this;
    }

	/// <summary>
	/// One id per champion, part and level, so deliveries for different upgrades do not replace
	/// each other.
	/// </summary>
	public static string GetDeliveryId(UpgradeData uData)
	{
		// The enum fields are written into the string as their names, and the level as a number.
		// For example, a level id of 3 ends the id with "_lvl_3".
		return "Upgrade_" + uData.champion + "_" + uData.upgradePart + "_lvl_" + uData.levelId;
	}
	
	public static string GetDeliveryId(ToyBoxData tbData)
	{
		// Only the champion goes into this id. Two pending toy deliveries for the same champion
		// therefore share one id, and a cancel by that id removes both.
		return "Toy_" + tbData.champion;
	}

	public static string GetFullBatteryId()
	{
		return "FullBattery";
	}

	public static string GetComeBackId()
	{
		return "ComeBack";
	}

	public static string GetDay2Id()
	{
		return "Day2";
	}

	public static string GetDay7Id()
	{
		return "Day7";
	}

	public static string GetDay15Id()
	{
		return "Day15";
	}

	public static string GetDay30Id()
	{
		return "Day30";
	}

	public static string GetCapsuleReopenId()
	{
		return "CapsuleReopen";
	}



	public static void AddNotificationDelivery(int waitSecs, UpgradeData uData)
	{
		// Only exactly zero is skipped. Any other value, including a negative one, goes on to
		// scheduling.
		if (waitSecs == 0) // For debug purposes
			return;

		// The champion enum is cast to int and used as an index into Const.ChampionNames, so that
		// array's order must follow the enum's values.
		string msg = Const.ChampionNames[(int)uData.champion] + "'s " + uData.upgradePart + " upgrade has been delivered. Come back and stay ahead of the game!";
		// Sound and launch image keep their empty defaults. The badge is set to 1 rather than the
		// default -1.
		NotificationMgr.ScheduleLocalNotification(msg, waitSecs, GetDeliveryId(uData), "", 1);
	}

	public static void AddNotificationDelivery(int waitSecs, ToyBoxData tbData)
	{
		if (waitSecs == 0) // For debug purposes
			return;

		string msg = Const.ChampionNames[(int)tbData.champion] + " has been delivered. Come back, play and win this battle!";
		NotificationMgr.ScheduleLocalNotification(msg, waitSecs, GetDeliveryId(tbData), "", 1);
	}

	public static void AddNotificationFullBattery(int waitSecs)
	{
		if (waitSecs == 0) // For debug purposes
			return;

		string msg = "Your toys' battery is now full. Come back to stay ahead of the game!";
		// The id is the same every time, so scheduling twice leaves two pending reminders unless
		// the old one is cancelled first.
		NotificationMgr.ScheduleLocalNotification(msg, waitSecs, GetFullBatteryId(), "", 1);
	}

	public static void AddNotificationComeBack(int waitSecs)
	{
		if (waitSecs == 0) // For debug purposes
			return;

		string msg = "Your toys are ready for battle. One battle won, time for another!";
		NotificationMgr.ScheduleLocalNotification(msg, waitSecs, GetComeBackId(), "", 1);
	}

	public static void AddNotificationDay2(int waitSecs)
	{
		if (waitSecs == 0) // For debug purposes
			return;

		string msg = "Your toys have been training hard. Come back and help them win the next battle!";
		NotificationMgr.ScheduleLocalNotification(msg, waitSecs, GetDay2Id(), "", 1);
	}

	public static void AddNotificationDay7(int waitSecs)
	{
		if (waitSecs == 0) // For debug purposes
			return;

		string msg = "Your toys are missing you. Come back and stay ahead of the game!";
		NotificationMgr.ScheduleLocalNotification(msg, waitSecs, GetDay7Id(), "", 1);
	}

	public static void AddNotificationDay15(int waitSecs)
	{
		if (waitSecs == 0) // For debug purposes
			return;

		// Each Day reminder has its own fixed id, so NotificationMgr can cancel and reschedule
		// them one by one.
		string msg = "Your friends are way ahead. Come back and keep up with them!";
		NotificationMgr.ScheduleLocalNotification(msg, waitSecs, GetDay15Id(), "", 1);
	}

	public static void AddNotificationDay30(int waitSecs)
	{
		if (waitSecs == 0) // For debug purposes
			return;

		string msg = "Don't let your collection incomplete. Come back and claim your status!";
		NotificationMgr.ScheduleLocalNotification(msg, waitSecs, GetDay30Id(), "", 1);
	}

	public static void AddNotificationCapsuleReopen(int waitSecs)
	{
		if (waitSecs == 0) // For debug purposes
			return;

		string msg = "The Capsule Machine is now open. Come back and spin to win big prizes!";
		NotificationMgr.ScheduleLocalNotification(msg, waitSecs, GetCapsuleReopenId(), "", 1);
	}
	#endregion
}
