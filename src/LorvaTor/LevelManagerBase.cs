/*
 * Holds the selected level index and reads and writes the current and high score through
 * StorageManager.StorageData, so both values live in storage, not in this object. GlobalReset
 * clears the level index and score on core loop awake and end. GameReset clears only the score on
 * game reset. Level start, complete and fail are forwarded to LifeCycleManager.Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Sirenix.OdinInspector;

namespace LorvaTor
{
	public class LevelManagerBase : LifeCycleAttacher, IGameLoopEvents, ILevelEvents, ICoreLoopEvents
	{
		[HeaderAttribute("Levels")]
		public List<Level>							Levels;

		[ReadOnly]
		public int 									SelectedLevel;
		protected override int GetExecutionOrder()
		{
			return -2600;
		}

		[ShowInInspector, ReadOnly, PropertyOrder(-10)]
		public float Score
		{
			get
			{		
					return StorageManager.StorageData.CurrentScore;
			}	

			// Raising the score past the stored high score carries the high score along. Example:
			// high score 120 and Score = 150 leaves both at 150; Score = 0 then leaves the high
			// score at 120.
			set
			{		
					StorageManager.StorageData.CurrentScore = value;
					if(StorageManager.StorageData.CurrentScore > HighScore)
					{
						HighScore = Score;
					}
			}	
		}
		[ShowInInspector, ReadOnly, PropertyOrder(-9)]
		public float HighScore
		{
			get
			{		
					return StorageManager.StorageData.HighScore;
			}	

			set
			{		
					StorageManager.StorageData.HighScore = value;
			}	
		}
		
		public virtual void GlobalReset()
		{
			SelectedLevel = 0;
			GameReset();
		}

		public virtual void GameReset()
		{
			Score = 0;
		}

		/// <summary>
		/// No range check is made here; a bad index only shows up in GetLevel.
		/// </summary>
		public virtual void SelectLevel(int i_Level)
		{
			SelectedLevel = i_Level;
		}

		/// <summary>
		/// Indexes Levels directly, so an index outside the list makes the List indexer throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public Level GetLevel()
		{
			return Levels[SelectedLevel];
		}

		public virtual void SetLevel(Level i_Level)
		{
			// FindIndex returns -1 when no element equals i_Level.
			SelectedLevel = Levels.FindIndex(level => level == i_Level);
		}

		public virtual void CheckLevelStatus()
		{
		
		}	

		#region CoreLoop
			public virtual void OnCoreLoop_Awake()
			{
				GlobalReset();
			}

			public virtual void OnCoreLoop_Start()
			{
				
			}

			public virtual void OnCoreLoop_End()
			{
				GlobalReset();
			}

			public virtual void OnCoreLoop_Update()
			{

			}

			public virtual void OnCoreLoop_FixedUpdate()
			{

			}
		#endregion
		
		#region IGamerLoop 
			public virtual void OnGame_ModeSelection(eGameMode i_GameMode)
			{

			}

			public virtual void OnGame_Start()
			{

			}
			
			public virtual void OnGame_Reset()
			{
				GameReset();
			}

			public virtual void OnGame_Pause()
			{

			}

			public virtual void OnGame_UnPause()
			{

			}

			public virtual void OnGame_Continue()
			{

			}
		
			public virtual void OnGame_OnGamePreOver()
			{

			}

			public virtual void OnGame_OnGameOver()
			{

			}	

		#endregion

		#region ILevelEvents
			public virtual void OnLevel_Start(LevelData i_LevelData)
			{
				LifeCycleManager.Instance.OnLevel_Start(i_LevelData);

			}

			public virtual void OnLevel_Complete(LevelData i_LevelData)
			{
				LifeCycleManager.Instance.OnLevel_Complete(i_LevelData);

			}

			public virtual void OnLevel_Fail(LevelData i_LevelData)
			{
				LifeCycleManager.Instance.OnLevel_Fail(i_LevelData);
			}
		#endregion
	} 
}
