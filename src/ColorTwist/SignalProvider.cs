/*
 * Holds the game's event channels as static signals on a scene component, so any script can
 * dispatch or listen without a reference to another. Awake creates every signal, so listeners must
 * subscribe only after it has run. A later Awake, from a second instance or a reloaded scene,
 * replaces each signal with a new one, and listeners added to the old ones are no longer reached.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace ColorTwist
{
    public class SignalProvider : MonoBehaviour
    {
        /// <summary>
        /// Payload for OnDirectionChanged, carrying the old and new direction; FollowTarget reads
        /// the x and z of To.
        /// </summary>
        public class DirectionData
        {
            public Vector3 From;
            public Vector3 To;

            public DirectionData(Vector3 from, Vector3 to)
            {
                this.From = from;
                this.To = to;
            }
        }

        public static Signal<Platform> OnPlatformRollover;
        public static Signal<DirectionData> OnDirectionChanged;
        public static Signal OnApplicationLoaded;
        public static Signal OnGameStart;
        public static Signal OnGameOver;
        public static Signal OnGameOverRevive;
        public static Signal OnGUISwitch;
        public static Signal OnStartGUIShown;
        public static Signal OnStoreOpen;

        /// <summary>
        /// Arguments as HUDUpdater_GameOver reads them: the new total, the amount changed, and
        /// whether it was a reduction.
        /// </summary>
        public static Signal<int, int, bool> OnDiamondsUpdate;
        public static Signal OnDiamondsFlicker;
        public static Signal<int> OnScoreUpdate;
        public static Signal<int> OnLevelUpdate;

        public static Signal OnBackButtonPressed;

        public static Signal OnCharacterUnLocked;


        void Awake()
        { 
            OnPlatformRollover = new Signal<Platform>();
            OnDirectionChanged = new Signal<DirectionData>();
            OnGameStart = new Signal();
            OnGameOver = new Signal();
            OnGameOverRevive = new Signal();
            OnGUISwitch = new Signal();
            OnStartGUIShown = new Signal();
            OnStoreOpen = new Signal();
            OnDiamondsUpdate = new Signal<int, int, bool>();
            OnDiamondsFlicker = new Signal();
            OnScoreUpdate = new Signal<int>();
            OnLevelUpdate = new Signal<int>();
            OnApplicationLoaded = new Signal();
            OnBackButtonPressed = new Signal();
            OnCharacterUnLocked = new Signal();
        }
    }
}
