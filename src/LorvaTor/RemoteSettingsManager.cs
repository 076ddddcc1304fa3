using System;
using UnityEngine;

namespace LorvaTor
{
	/// <summary>
	/// Holds the game's remote settings and tells the IRemoteSettingsEvents listeners when an update
	/// arrives, or when none has come k_TimeOut seconds after the scene started.
	/// </summary>
	public class RemoteSettingsManager : LifeCycleAttacher, IRemoteSettingsEvents
	{
		private const float k_TimeOut = 5f;

		public GameRemoteSettings GameRemoteSettings = new GameRemoteSettings();

		private bool m_IsUpdated;

		private void Start()
		{
			Invoke(nameof(timeOut), k_TimeOut);
		}

		private void timeOut()
		{
			if (!m_IsUpdated)
			{
				OnRemote_SettingsTimeout(GameRemoteSettings);
			}
		}

		/// <summary>
		/// An update: stores the settings and passes them on.
		/// </summary>
		public void OnRemote_SettingsUpdate(GameRemoteSettings i_GameRemoteSettings)
		{
			m_IsUpdated = true;
			GameRemoteSettings = i_GameRemoteSettings;
			LifeCycleManager.Instance.OnRemote_SettingsUpdate(i_GameRemoteSettings);
		}

		public void OnRemote_SettingsTimeout(GameRemoteSettings i_GameRemoteSettings)
		{
			LifeCycleManager.Instance.OnRemote_SettingsTimeout(i_GameRemoteSettings);
		}
	}

	/// <summary>
	/// The switches the ads follow; all ads on and the debug buttons off until settings say otherwise.
	/// </summary>
	[Serializable]
	public class GameRemoteSettingsBase
	{
		public bool IsBannerEnabled = true;
		public bool IsInterstitialEnabled = true;
		public bool IsVideosEnabled = true;
		public bool IsAdsDebugEnabled = false;
	}
}
