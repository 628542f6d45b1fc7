// Stand-in for Unity's iOS LocalNotification and NotificationServices (UnityEngine, Unity 4): keeps the scheduled list.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class LocalNotification
	{
		public DateTime fireDate { get; set; }
		public string alertBody { get; set; }
		public string alertAction { get; set; }
		public string alertLaunchImage { get; set; }
		public int applicationIconBadgeNumber { get; set; }
		public string soundName { get; set; }
		public IDictionary userInfo { get; set; } = new Hashtable();
	}

	public static class NotificationServices
	{
		static readonly List<LocalNotification> scheduled = new List<LocalNotification>();

		// what the device still has pending: a notification leaves the list once its time has come
		public static LocalNotification[] scheduledLocalNotifications
		{
			get
			{
				scheduled.RemoveAll(n => n.fireDate <= DateTime.Now);
				return scheduled.ToArray();
			}
		}

		public static void ScheduleLocalNotification(LocalNotification notification)
		{
			if (notification != null) scheduled.Add(notification);
		}

		public static void CancelLocalNotification(LocalNotification notification) { scheduled.Remove(notification); }

		public static void CancelAllLocalNotifications() { scheduled.Clear(); }
	}
}
