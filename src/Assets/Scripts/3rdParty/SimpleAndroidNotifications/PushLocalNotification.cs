/*
 * Forwards notification requests to NotificationManager: AddNotification passes the body and
 * timeSpan with a fixed title, tint and bell icon, and ClearAllScheduleLocalNotification cancels
 * everything scheduled through it.
 */
namespace Assets.SimpleAndroidNotifications
{
    using UnityEngine;
    using System;

    public class PushLocalNotification
	{
		public bool isCanPush;

		public PushLocalNotification () 
		{
			isCanPush = false;
		}

		public void EnableLocalNotification ()
		{
		}

		public  void ClearRemoteNotifications ()
		{
		}

		public  void UnregisterForRemoteNotifications ()
		{
		}

		public  void ClearAllScheduleLocalNotification ()
		{
			NotificationManager.CancelAll ();
		}

		public  void AddNotification (string body,TimeSpan timeSpan)	
		{
			NotificationManager.SendWithAppIcon(timeSpan, "Sky Dancer", body, new Color(1,0.3f, 0.15f), NotificationIcon.Bell);
		}
	}
}
