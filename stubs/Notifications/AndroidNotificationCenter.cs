// Stand-in for Unity's Mobile Notifications package, Unity.Notifications.Android (not Unity's code): a scheduled notification is logged, never shown.
using System;
using UnityEngine;

namespace Unity.Notifications.Android
{
	public enum Importance
	{
		Default
	}

	public class AndroidNotificationChannel
	{
		public string Id;
		public string Name;
		public string Description;
		public Importance Importance;

		public AndroidNotificationChannel(string id, string name, string description, Importance importance)
		{
			Id = id;
			Name = name;
			Description = description;
			Importance = importance;
		}
	}

	public struct AndroidNotification
	{
		public string Title;
		public string Text;
		public DateTime FireTime;

		public AndroidNotification(string title, string text, DateTime fireTime)
		{
			Title = title;
			Text = text;
			FireTime = fireTime;
		}
	}

	public static class AndroidNotificationCenter
	{
		private static int s_LastId;

		/// <summary>
		/// Does nothing in this stub, unlike Unity's package, which creates the channel on the
		/// device. SendNotification then accepts any channel id.
		/// </summary>
		public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
		{
		}

		/// <summary>Logs the notification and gives its id.</summary>
		public static int SendNotification(AndroidNotification notification, string channelId)
		{
			Debug.LogFormat("Notification scheduled on {0} for {1}: {2} - {3}", channelId, notification.FireTime, notification.Title, notification.Text);
			return ++s_LastId;
		}
	}
}
