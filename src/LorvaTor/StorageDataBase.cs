/*
 * Holds the player's saved values as serialized properties over private fields. Every setter
 * stores through SetValue, which then asks the scene's storage manager to announce the change, so
 * a listener such as SoundManagerBase sees a mute flag change at once. When no Managers object or
 * storage manager is found, the value is still stored and no event is sent.
 */
using System;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace LorvaTor
{
	/// <summary>
	/// The saved values the framework reads; each setter goes through SetValue, so every change
	/// reaches the storage listeners.
	/// </summary>
	[Serializable]
	public class StorageDataBase
	{
		/// <summary>
		/// Stores the value, then tells the scene's storage manager, which passes the change to the
		/// IStorageEvents listeners.
		/// </summary>
		protected void SetValue<T>(ref T i_Field, T i_Value)
		{
			// Stored before the notice, so listeners that read the data see the new value.
			i_Field = i_Value;

			// Either lookup may return null; in that case the new value is kept without any
			// notice.
			if (Singleton<Managers>.Instance != null && Singleton<Managers>.Instance.Global.Storage != null)
			{
				// Sent on every set, even when the new value equals the old one, since nothing
				// compares them. The call takes no argument, so listeners learn only that some
				// value changed.
				Singleton<Managers>.Instance.Global.Storage.OnStorage_DataValueChanged();
			}
		}

		private float m_HighScore;
		[SerializeField, OdinSerialize, ShowInInspector]
		public float HighScore
		{
			// Getters read the field directly and send nothing.
			get => m_HighScore;
			set => SetValue(ref m_HighScore, value);
		}

		private float m_CurrentScore;
		[SerializeField, OdinSerialize, ShowInInspector]
		public float CurrentScore
		{
			get => m_CurrentScore;
			set => SetValue(ref m_CurrentScore, value);
		}

		private int m_GameLaunch;
		[SerializeField, OdinSerialize, ShowInInspector]
		public int GameLaunch
		{
			get => m_GameLaunch;
			set => SetValue(ref m_GameLaunch, value);
		}

		private int m_Diamonds;
		[SerializeField, OdinSerialize, ShowInInspector]
		public int Diamonds
		{
			get => m_Diamonds;
			set => SetValue(ref m_Diamonds, value);
		}

		private int m_TotalVideosWatched;
		[SerializeField, OdinSerialize, ShowInInspector]
		public int TotalVideosWatched
		{
			get => m_TotalVideosWatched;
			set => SetValue(ref m_TotalVideosWatched, value);
		}

		private int m_SessionAttempts;
		[SerializeField, OdinSerialize, ShowInInspector]
		public int SessionAttempts
		{
			get => m_SessionAttempts;
			set => SetValue(ref m_SessionAttempts, value);
		}

		private int m_TotalSessionAttempts;
		[SerializeField, OdinSerialize, ShowInInspector]
		public int TotalSessionAttempts
		{
			get => m_TotalSessionAttempts;
			set => SetValue(ref m_TotalSessionAttempts, value);
		}

		/// <summary>
		/// When the next gift can be claimed; the default lies in the past, so the first gift is ready.
		/// </summary>
		private DateTime m_GiftTime;
		[SerializeField, OdinSerialize, ShowInInspector]
		public DateTime GiftTime
		{
			get => m_GiftTime;
			set => SetValue(ref m_GiftTime, value);
		}

		private bool m_IsTutorialFinished;
		[SerializeField, OdinSerialize, ShowInInspector]
		public bool IsTutorialFinished
		{
			get => m_IsTutorialFinished;
			set => SetValue(ref m_IsTutorialFinished, value);
		}

		/// <summary>
		/// Starts true, so fresh data allows notifications until this is set false.
		/// </summary>
		private bool m_IsNotificationAllowed = true;
		[SerializeField, OdinSerialize, ShowInInspector]
		public bool IsNotificationAllowed
		{
			get => m_IsNotificationAllowed;
			set => SetValue(ref m_IsNotificationAllowed, value);
		}

		/// <summary>
		/// SoundManagerBase reads this: setting it stops the music through the change notice, and
		/// clearing it starts the music again if it is not playing.
		/// </summary>
		private bool m_IsMusicMuted;
		[SerializeField, OdinSerialize, ShowInInspector]
		public bool IsMusicMuted
		{
			get => m_IsMusicMuted;
			set => SetValue(ref m_IsMusicMuted, value);
		}

		/// <summary>
		/// SoundManagerBase.PlaySFX checks this before each effect; a muted effect is dropped, not
		/// queued.
		/// </summary>
		private bool m_IsSFXMuted;
		[SerializeField, OdinSerialize, ShowInInspector]
		public bool IsSFXMuted
		{
			get => m_IsSFXMuted;
			set => SetValue(ref m_IsSFXMuted, value);
		}

		/// <summary>
		/// Starts true, like IsNotificationAllowed, so fresh data has vibration on.
		/// </summary>
		private bool m_IsVibrationOn = true;
		[SerializeField, OdinSerialize, ShowInInspector]
		public bool IsVibrationOn
		{
			get => m_IsVibrationOn;
			set => SetValue(ref m_IsVibrationOn, value);
		}
	}
}
