using UnityEngine;

namespace LorvaTor
{
	/// <summary>
	/// Plays music and sound effects through two AudioSources, obeying the saved mute flags: muting
	/// music stops it, unmuting starts it again, and a muted effect is not played.
	/// </summary>
	public class SoundManagerBase : LifeCycleAttacher, IInitializationEvents, ICoreLoopEvents, IStorageEvents
	{
		/// <summary>
		/// Holds the music clip, looping.
		/// </summary>
		[Header("Sources")]
		public AudioSource MusicSource;
		public AudioSource SFXSource;

		public void PlayMusic()
		{
			if (!StorageManager.StorageData.IsMusicMuted)
			{
				MusicSource.Play();
			}
		}

		public void PlaySFX(AudioClip i_Clip)
		{
			if (!StorageManager.StorageData.IsSFXMuted)
			{
				SFXSource.clip = i_Clip;
				SFXSource.Play();
			}
		}

		#region IInitializationEvents
		public virtual void OnInit_AppLaunch()
		{
		}

		public virtual void OnInit_Init()
		{
		}
		#endregion

		#region ICoreLoopEvents
		/// <summary>
		/// Brings the music in line with the mute flag, so each scene starts with music unless muted.
		/// </summary>
		public virtual void OnCoreLoop_Awake()
		{
			OnStorage_DataValueChanged(StorageManager.StorageData);
		}

		public virtual void OnCoreLoop_Start()
		{
		}

		public virtual void OnCoreLoop_End()
		{
		}

		public virtual void OnCoreLoop_Update()
		{
		}

		public virtual void OnCoreLoop_FixedUpdate()
		{
		}
		#endregion

		#region IStorageEvents
		public void OnStorage_DataSaved()
		{
		}

		public void OnStorage_DataLoaded(StorageData i_StorageData)
		{
		}

		public void OnStorage_DataValueChanged(StorageData i_StorageData)
		{
			if (i_StorageData.IsMusicMuted)
			{
				MusicSource.Stop();
			}
			else if (!MusicSource.isPlaying)
			{
				MusicSource.Play();
			}
		}
		#endregion
	}
}
