/*
 * Loads and saves the game's StorageData through one Easy Save file shared by every instance. The
 * data is loaded lazily the first time StorageData is read, and it is saved when the core loop
 * ends, when the app pauses and when it quits, but only after LifeCycleManager has finished
 * initializing. Storage events go on to LifeCycleManager, and each app launch raises the stored
 * launch count.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace LorvaTor
{
	public class StorageManagerBase : LifeCycleAttacher, IGameLoopEvents, IStorageEvents, ICoreLoopEvents, IInitializationEvents
	{

	#region Properties

		private const string	k_FileName = "SavedGame.es3";
		/// <summary>
		/// Static, so every instance uses one cached file; Save and Load create it on first use.
		/// </summary>
		private static ES3File	s_file = null;

		[ReadOnly]
		[ShowInInspector]
		public StorageData	StorageData
		{
			get
			{
				// Any first read, including one from Save, loads from disk or falls back to a new
				// StorageData.
				if (m_StorageData == null)
				{
					Load ();
				}
				return m_StorageData;
			}
			set { m_StorageData = value; }
		}
		private StorageData	m_StorageData;

	#endregion

		protected override int GetExecutionOrder()
		{
			// Handed to LifeCycleAttacher as this component's execution order.
			return -3000;
		}

	#region IMonoBehaviour

		public virtual void OnCoreLoop_Awake()
		{}
		
		public virtual void OnCoreLoop_Start()
		{}

		public virtual void OnCoreLoop_End()
		{
			this.Save ();
		}
		
		public virtual void OnCoreLoop_Update()
		{}

		public virtual void OnCoreLoop_FixedUpdate()
		{}

		private void OnApplicationPause(bool i_Pause)
		{
			// Only the move into pause saves; resuming does not.
			if (i_Pause)
			{
				this.Save ();
			}
		}

		private void OnApplicationQuit()
		{
			this.Save ();
		}

	#endregion

	#region IO

		[BoxGroup("Debug")]
		[Button]
		protected void Save()
		{
			// Skips saving while LifeCycleManager is absent or not yet initialized, so early saves
			// are dropped.
			if(Singleton<LifeCycleManager>.Instance == null || !Singleton<LifeCycleManager>.Instance.IsInit)
			{
				return;
			}

			if (s_file == null)
			{
				s_file = new ES3File(k_FileName);
			}

			// After ClearData the StorageData getter reloads; with the file gone it returns a new
			// StorageData, and that gets written.
			s_file.Save("GameData", this.StorageData);
			// Save changes only the cached file; Sync then writes it out.
			s_file.Sync();
		}

		protected void Load()
		{
			if (s_file == null)
			{
				s_file = new ES3File(k_FileName);
			}

			// The key GameData is missing from a new or deleted file, so a fresh StorageData is
			// used.
			this.StorageData = s_file.Load("GameData", new StorageData());
		}

	#endregion

	#region Easy Save Shortcuts

		[BoxGroup("Easy Save Shortcuts")]
		[Button]
		public void OpenApplicationPath()
		{
			Application.OpenURL(Application.persistentDataPath);
		}

	    [BoxGroup("Easy Save Shortcuts")]
	    [Button]
	    public void ClearData()
	    {
			// The cached file and in-memory data go too, so a later save does not write the old
			// values back.
			System.IO.File.Delete (System.IO.Path.Combine (Application.persistentDataPath, k_FileName));
			s_file = null;
			m_StorageData = null;
	    }

	#endregion

	#region IInitializationEvents

		public virtual void OnInit_AppLaunch()
		{
			// Reading StorageData here loads it first if needed, so the count builds on saved
			// data.
			this.StorageData.GameLaunch ++;
		}
		
		public virtual void OnInit_Init()
		{}

	#endregion

	#region IGameLoopEvents

		public virtual void OnGame_ModeSelection(eGameMode i_GameMode)
		{}
		
		public virtual void OnGame_Start()
		{}
		
		public virtual void OnGame_Reset()
		{}

		public virtual void OnGame_Pause()
		{}

		public virtual void OnGame_UnPause()
		{}

		public virtual void OnGame_Continue()
		{}

		public virtual void OnGame_OnGamePreOver()
		{}
		
		public virtual void OnGame_OnGameOver()
		{}

	#endregion

	#region IStorageEvents

		public virtual void OnStorage_DataSaved()
		{
			Singleton<LifeCycleManager>.Instance.OnStorage_DataSaved ();
		}

		public virtual void OnStorage_DataLoaded(StorageData i_StorageData)
		{
			// Forwards this manager's data and not the passed argument.
			Singleton<LifeCycleManager>.Instance.OnStorage_DataLoaded (this.StorageData);
		}

		public virtual void OnStorage_DataValueChanged()
		{
			// Skips the lazy getter, so a change notice before any load does not cause one.
			if (m_StorageData != null)
			{
				OnStorage_DataValueChanged (m_StorageData);
			}
		}

		public virtual void OnStorage_DataValueChanged(StorageData i_StorageData)
		{
			if (Singleton<LifeCycleManager>.Instance != null)
			{
				// Does nothing while LifeCycleManager is absent.
				Singleton<LifeCycleManager>.Instance.OnStorage_DataValueChanged (this.StorageData);
			}
		}

	#endregion
	}
}
