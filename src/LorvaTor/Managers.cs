/*
 * Gives code one place to reach each manager. Managers.Instance.Global exposes one property per
 * manager type; each looks up the scene's object on first access and keeps it in a private field.
 */
using UnityEngine;

namespace LorvaTor
{
	/// <summary>
	/// Entry point to the scene's managers: Global finds each manager in the scene on first use.
	/// </summary>
	public class Managers : Singleton<Managers>
	{
		/// <summary>
		/// Built with the Managers component, so each scene's Managers starts with empty caches.
		/// </summary>
		public ManagersGlobal	Global = new ManagersGlobal();
		public ManagersLocal	Local = new ManagersLocal();
	}

	public class ManagersGlobal
	{
		private GameSceneManager		m_Scene;
		private InputManager			m_Input;
		private GameManager				m_Game;
		private LevelManager			m_Level;
		private MenuManager				m_Menu;
		private HUDManager				m_HUD;
		private SoundManager			m_Sound;
		private StorageManager			m_Storage;
		private PoolManager				m_Pool;
		private AdsMediationManager		m_Ads;
		private SocialManager			m_Social;
		private iAPManager				m_InAppPurchase;
		private NotificationsManager	m_Notifications;
		private AnalyticsManager		m_Analytics;
		private RemoteSettingsManager	m_RemoteSettings;

		public GameSceneManager			Scene			=> find(ref m_Scene);
		public InputManager				Input			=> find(ref m_Input);
		public GameManager				Game			=> find(ref m_Game);
		public LevelManager				Level			=> find(ref m_Level);
		public MenuManager				Menu			=> find(ref m_Menu);
		public HUDManager				HUD				=> find(ref m_HUD);
		public SoundManager				Sound			=> find(ref m_Sound);
		public StorageManager			Storage			=> find(ref m_Storage);
		public PoolManager				Pool			=> find(ref m_Pool);
		public AdsMediationManager		Ads				=> find(ref m_Ads);
		public SocialManager			Social			=> find(ref m_Social);
		public iAPManager				InAppPurchase	=> find(ref m_InAppPurchase);
		public NotificationsManager		Notifications	=> find(ref m_Notifications);
		public AnalyticsManager			Analytics		=> find(ref m_Analytics);
		public RemoteSettingsManager	RemoteSettings	=> find(ref m_RemoteSettings);

		/// <summary>
		/// Object here is UnityEngine.Object. The ref parameter lets the found object land in the
		/// caller's private field.
		/// </summary>
		private static T find<T>(ref T i_Manager) where T : Object
		{
			// UnityEngine.Object's == treats a destroyed object as null, so a stale reference left
			// by an unloaded scene is replaced by a fresh lookup. When the scene holds no such
			// manager, the result stays null and the search runs again on the next access.
			if (i_Manager == null)
			{
				i_Manager = Object.FindObjectOfType<T>();
			}
			return i_Manager;
		}
	}
}
