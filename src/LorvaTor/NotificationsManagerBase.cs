using System;
using Unity.Notifications.Android;

namespace LorvaTor
{
	/// <summary>
	/// Schedules the game's local notifications on one channel, registered at app launch.
	/// </summary>
	public class NotificationsManagerBase : LifeCycleAttacher, IInitializationEvents
	{
		private const string k_ChannelId = "game_channel";

		public virtual void OnInit_AppLaunch()
		{
			AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel(k_ChannelId, "Game", "Gifts and reminders", Importance.Default));
		}

		public void OnInit_Init()
		{
		}

		/// <summary>
		/// Tells the player the gift is ready, i_Minutes from now.
		/// </summary>
		public void ScheduleGift(float i_Minutes)
		{
			AndroidNotificationCenter.SendNotification(new AndroidNotification("Your gift is ready!", "Come back and claim it.", DateTime.Now.AddMinutes(i_Minutes)), k_ChannelId);
		}
	}
}
