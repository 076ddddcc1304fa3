/*
 * Tracks the game's mode, state and continue count, and turns each game-loop call into a state
 * change followed by a matching notification to the LifeCycleManager singleton. Play moves between
 * Idle, Playing, Paused, QuitMenuOpened, GamePreOver and GameOver, and the quit menu is built on
 * top of pause. The attempt counters live in StorageManager's data: starting a game zeroes the
 * per-session count, and each game over raises both the session and total counts.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using DG.Tweening;

namespace LorvaTor
{
    public class GameManagerBase : LifeCycleAttacher, IGameLoopEvents, ILevelEvents, ICoreLoopEvents
    {
        [ReadOnly]
        public eGameMode GameMode;
        [ReadOnly]
        public eGameState GameState;
        [ReadOnly]
        public int CurrContinuesAmount;

        /// <summary>
        /// Returns -2800, which sits between InputBehaviour's -2999 and HUDManagerBase's -2000.
        /// </summary>
        protected override int GetExecutionOrder() { return -2800; }

        public void OnQuitMenuOpen()
        {
            // Reads the state held by this.GameManager, not this instance's own field, and opening
            // the menu in any state other than Playing does nothing.
            if (this.GameManager.GameState != eGameState.Playing)
            {
                return;
            }
            OnGame_Pause();
            // This is set after OnGame_Pause has already stored Paused and notified listeners, so
            // listeners see an ordinary pause while the stored state ends up as QuitMenuOpened.
            GameState = eGameState.QuitMenuOpened;
        }

        public void OnQuitMenuClose()
        {
            // Only a close that follows an accepted open unpauses the game, and in any other state
            // the call leaves everything as it is.
            if (GameState == eGameState.QuitMenuOpened)
            {
                OnGame_UnPause();
            }
        }

        #region CoreLoop
        public virtual void OnCoreLoop_Awake()
        {
            GameState = eGameState.Idle;
            CurrContinuesAmount = 0;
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

        #region GameLoop
        public virtual void OnGame_ModeSelection(eGameMode i_GameMode)
        {
            GameMode = i_GameMode;
            Singleton<LifeCycleManager>.Instance.OnGame_ModeSelection(i_GameMode);
        }

        public virtual void OnGame_Start()
        {
            // The per-session count restarts at zero on every start, while TotalSessionAttempts is
            // never cleared here.
            this.StorageManager.StorageData.SessionAttempts = 0;
            GameState = eGameState.Playing;

            Singleton<LifeCycleManager>.Instance.OnGame_Start();
        }

        public virtual void OnGame_Reset()
        {
            GameState = eGameState.Idle;
            Singleton<LifeCycleManager>.Instance.OnGame_Reset();
            // The count is cleared after the notification, so listeners that handle the reset
            // still read the old value.
            CurrContinuesAmount = 0;
        }

        public virtual void OnGame_Pause()
        {
            GameState = eGameState.Paused;
            Singleton<LifeCycleManager>.Instance.OnGame_Pause();
        }

        public virtual void OnGame_UnPause()
        {
            GameState = eGameState.Playing;
            Singleton<LifeCycleManager>.Instance.OnGame_UnPause();
        }

        public virtual void OnGame_Continue()
        {
            // Only a continue from GamePreOver is counted: from GamePreOver, 0 becomes 1, but a
            // continue from Paused leaves it at 0 and still sets Playing.
            if (GameState == eGameState.GamePreOver)
            {
                CurrContinuesAmount++;
            }
            GameState = eGameState.Playing;
            Singleton<LifeCycleManager>.Instance.OnGame_Continue();
        }

        public virtual void OnGame_OnGamePreOver()
        {
            GameState = eGameState.GamePreOver;

            Singleton<LifeCycleManager>.Instance.OnGame_OnGamePreOver();
        }

        public virtual void OnGame_OnGameOver()
        {
            this.StorageManager.StorageData.SessionAttempts++;
            this.StorageManager.StorageData.TotalSessionAttempts++;
            GameState = eGameState.GameOver;
            Singleton<LifeCycleManager>.Instance.OnGame_OnGameOver();
        }

        #endregion GameLoop

        #region LevelEvents
        public virtual void OnLevel_Start(LevelData i_LevelData)
        {
        }
        public virtual void OnLevel_Complete(LevelData i_LevelData)
        {
        }
        public virtual void OnLevel_Fail(LevelData i_LevelData)
        {
        }
        #endregion LevelEvents
    }
}
