/*
 * Turns life-cycle callbacks into GameAnalytics calls. The init and game-loop hooks build a
 * category:action:label design event through LogEvent, and the level hooks send progression events
 * keyed by the level's name. The labels come from m_AnalyticsDetails, which a subclass supplies.
 * The remaining hooks are empty virtuals that a subclass may fill.
 */
using GameAnalyticsSDK;

namespace LorvaTor
{
	/// <summary>
	/// Reports the launch, game start and game over with the details a subclass supplies, and level
	/// start and fail as progression events.
	/// </summary>
	public class AnalyticsManagerBase : LifeCycleAttacher, IInitializationEvents, IGameLoopEvents
	{
		/// <summary>
		/// OnInit_AppLaunch, OnGame_Start and OnGame_OnGameOver read this, so it must be set before
		/// any of them runs.
		/// </summary>
		protected IAnalyticsDetails m_AnalyticsDetails;

		public void LogEvent(string i_Category, string i_Action, string i_Label, long i_Value = 0)
		{
			// With i_Category "Game", i_Action "Start" and label L, the event id is
			// "Game:Start:L". i_Value is the event's number and is 0 unless given.
			GameAnalytics.NewDesignEvent(string.Format("{0}:{1}:{2}", i_Category, i_Action, i_Label), i_Value);
		}

		public void OnLevel_Start(LevelData i_LevelData)
		{
			GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, i_LevelData.Name);
		}

		public void OnLevel_Fail(LevelData i_LevelData)
		{
			GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, i_LevelData.Name);
		}

		#region IInitializationEvents
		public virtual void OnInit_AppLaunch()
		{
			LogEvent("Game", "Launch", m_AnalyticsDetails.m_GameLaunchDetails);
		}

		public virtual void OnInit_Init()
		{
		}
		#endregion

		#region IGameLoopEvents
		public virtual void OnGame_Start()
		{
			LogEvent("Game", "Start", m_AnalyticsDetails.m_SessionDetails);
		}

		public virtual void OnGame_OnGameOver()
		{
			LogEvent("Game", "GameOver", m_AnalyticsDetails.m_ScoreDetails);
		}

		public virtual void OnGame_ModeSelection(eGameMode i_GameMode)
		{
		}

		public virtual void OnGame_Reset()
		{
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
		#endregion
	}
}
