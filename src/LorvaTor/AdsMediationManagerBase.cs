/*
 * Coordinates banner, interstitial and reward video ads across two networks, HeyZap mediation and
 * Unity video. Start-up waits for remote settings: a settings update and a timeout both lead to
 * InitMediation. InitMediation runs once, sets up both networks and schedules LateStart three
 * seconds later, which shows the banner if remote settings allow it. Every show call is gated by a
 * flag read from the GameRemoteSettings object that RemoteSettingsManager shares. Reward videos
 * try HeyZap first and fall back to Unity video. In the editor they are skipped entirely and the
 * callback runs at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Sirenix.OdinInspector;
using Sirenix.Utilities;

//DOCU: https://github.com/heyzap/heyzap-unity-mediation-sdk/wiki/Heyzap-Mediation-Unity-SDK

namespace LorvaTor
{
    public class AdsMediationManagerBase : LifeCycleAttacher, IRemoteSettingsEvents, IAdDebugButton
    {
        //---------------------------------------------------------
        #region Life Cycle
        #endregion
        //---------------------------------------------------------
        #region Fields

        [Title("Debug")]
        [Tooltip("This game object contains all debug buttons for the ads mediation manager")]
        public GameObject DebugButtons;

        [Title("GDPR")]
        public bool GDPRConsent = true;

        [Title("Mediation Networks")]
        public HeyZapMediation HeyZapMediation = new HeyZapMediation();
        public UnityVideo UnityVideo = new UnityVideo();
        #endregion
        //---------------------------------------------------------
        #region Properties
        public Dictionary<string, Action<bool>> OnBannerStateChange = new Dictionary<string, Action<bool>>();

        /// <summary>
        /// Reports -1800 to the LifeCycleAttacher base as this component's execution order.
        /// </summary>
        protected override int GetExecutionOrder() { return -1800; }

        /// <summary>
        /// Read through on every access instead of cached, so a newer GameRemoteSettings on
        /// RemoteSettingsManager is seen at once. ShowInInspector lets the inspector display this
        /// private property.
        /// </summary>
        [ShowInInspector]
        private GameRemoteSettings m_GameRemoteSettings { get { return RemoteSettingsManager.GameRemoteSettings; } }

        /// <summary>
        /// Returns false instead of throwing when no HeyZap wrapper is assigned.
        /// </summary>
        public bool IsBannerVisible { get { if (this.HeyZapMediation == null) return false; else return this.HeyZapMediation.IsBannerVisible; } }
        #endregion
        //---------------------------------------------------------
        #region Private Methods
        private Action m_RewardVideoCallback;

        private string m_Network;

        /// <summary>
        /// Lets the networks be set up only once, even though both the settings-update path and the
        /// timeout path call InitMediation.
        /// </summary>
        private bool m_IsInit = false;
        #endregion
        //---------------------------------------------------------
        #region Callbacks
        #endregion
        //---------------------------------------------------------
        #region Public Methods
        public void OnRemote_SettingsUpdate(GameRemoteSettings i_GameRemoteSettings)
        {
            Debug.LogFormat("{0} : {1}", this, "OnRemote_SettingsUpdate");
            onRemoteSettingsReady(i_GameRemoteSettings);
        }

        public void OnRemote_SettingsTimeout(GameRemoteSettings i_GameRemoteSettings)
        {
            Debug.LogFormat("{0} : {1}", this, "OnRemote_SettingsTimeout");
            // A timeout takes the same path as a successful update, so ads still initialize with
            // whatever settings the manager holds.
            onRemoteSettingsReady(i_GameRemoteSettings);
        }

        /// <summary>
        /// Checks the manager-held settings rather than the argument, logging when they are
        /// missing, then starts initialization.
        /// </summary>
        private void onRemoteSettingsReady(GameRemoteSettings i_GameRemoteSettings)
        {
            m_GameRemoteSettings.ShowDebugErrorIfNull<GameRemoteSettings>(name, "OnRemote_SettingsTimeout", "m_GameRemoteSettings");

            InitMediation();
        }

        public void InitMediation()
        {
            if (m_IsInit == false)
            {
                // Set before the networks initialize, so a second settings callback that arrives
                // later falls into the error branch instead of initializing again.
                m_IsInit = true;

                Debug.Log("AdsMediation Initialization...");
                // // // // // // // // // // // // // // // // // // //
                // HEYZAP
                HeyZapMediation.Init(ref OnBannerStateChange);
                // // // // // // // // // // // // // // // // // // //
                // UNITY
                UnityVideo.Init(GlobalConfig<GameSettings>.Instance.AdsMediation.UnityIDAndroid, GlobalConfig<GameSettings>.Instance.AdsMediation.UnityIDIOS, "rewardedVideo");
                // // // // // // // // // // // // // // // // // // //

                Invoke("LateStart", 3.0f);
            }
            else
            {
                Debug.LogErrorFormat("{0}-InitMediation() already initialized", name);
            }
        }

        /// <summary>
        /// Called by name through MonoBehaviour.Invoke three seconds after initialization; renaming
        /// the method would stop the scheduled call from finding it.
        /// </summary>
        private void LateStart()
        {
            if (m_GameRemoteSettings.IsBannerEnabled)
            {
                ShowBanner();
            }

            Debug.LogErrorFormat("{0}-LateStart()", name);
        }
        #endregion
        //---------------------------------------------------------
        #region Public methods
        public void ShowBanner()
        {
            // Checked here as well as in LateStart, so manual calls also respect the remote
            // switch.
            if (m_GameRemoteSettings.IsBannerEnabled)
            {
                HeyZapMediation.ShowBanner();
            }
            else
            {
                Debug.LogWarningFormat("{0}: Banner is disabled by RemoteSettings", name);
            }
        }

        public void HideBanner()
        {
            HeyZapMediation.HideBanner();
        }

        public void ShowInterstitial()
        {
            if (m_GameRemoteSettings.IsInterstitialEnabled)
            {
                HeyZapMediation.ShowInterstitial();
            }
            else
            {
                Debug.LogErrorFormat("{0}: Interstitial is disabled by RemoteSettings", name);
            }
        }

        public void ShowRewardVideo()
        {
            ShowRewardVideo(null);
        }

        /// <summary>
        /// In the editor the callback receives "None" immediately, so reward flows can be tested
        /// without any ad network.
        /// </summary>
        public void ShowRewardVideo(Action<string> i_RewardCallback)
        {
            if (Application.isEditor)
            {
                // Exclude Ads in Editor.
                //-------------------
                Debug.LogErrorFormat("{0}-{1}(): Showing a reward video...", name, "ShowRewardVideo");
                if (i_RewardCallback != null) i_RewardCallback.Invoke("None");
            }
            else
            {
                if (m_GameRemoteSettings.IsVideosEnabled)
                {
                    // HeyZap is preferred and Unity video is tried only when HeyZap has nothing
                    // available. If neither has a video, the miss is logged to analytics and the
                    // callback is not called.
                    if (HeyZapMediation.IsRewardVideoAvailable())
                    {
                        Debug.LogErrorFormat("{0}-{1}(): Showing an HeyZap reward video...", name, "ShowRewardVideo");
                        HeyZapMediation.ShowRewardVideo(i_RewardCallback);
                    }
                    else if (UnityVideo.IsRewardVideoAvailable())
                    {
                        Debug.LogErrorFormat("{0}-{1}(): Showing a UnityAds reward video...", name, "ShowRewardVideo");
                        UnityVideo.ShowReward(i_RewardCallback);
                    }
                    else
                    {
                        Debug.LogErrorFormat("{0}-{1}(): HeyZap + UnityAds return with no-fill", "AdsMediationManager", "ShowRewardVideo");
                        AnalyticsManager.LogEvent("Ads", "HeyZap + UnityAds RewardVideo NoFill", "None", 0);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("{0}-{1}(): RewardVideo is disabled by RemoteSettings", name, "ShowRewardVideo");
                }
            }
        }

        public void RequestBanner()
        {
            Debug.LogErrorFormat("{0}-{1}() is not implemented", name, "RequestBanner");
        }

        public void RequestInterstital()
        {
            Debug.LogErrorFormat("{0}-{1}() is not implemented", name, "RequestInterstital");
        }

        public bool IsInterstitialLoaded()
        {
            return HeyZapMediation.IsInterstitialAvailable();
        }

        /// <summary>
        /// True if either network can play, matching the fallback order that ShowRewardVideo uses.
        /// </summary>
        public bool IsRewardVideoLoaded()
        {
            return HeyZapMediation.IsRewardVideoAvailable() || UnityVideo.IsRewardVideoAvailable();
        }

        public void ShowTestSuite()
        {
            HeyZapMediation.ShowTestSuite();
        }

        /// <summary>
        /// Counts taps toward unlocking the debug buttons. The count resets only after a successful
        /// unlock, so once it reaches five, each further tap repeats the check.
        /// </summary>
        private int m_TestSuiteDebugCounterClick = 0;
        public void ShowTestSuiteDebugClick()
        {
            m_TestSuiteDebugCounterClick++;

            if (m_TestSuiteDebugCounterClick >= 5)
            {
                // The editor always unlocks; device builds need the remote IsAdsDebugEnabled flag.
                if (RemoteSettingsManager.GameRemoteSettings.IsAdsDebugEnabled || Application.isEditor)
                {
                    DebugButtons.SetActive(true);
                    m_TestSuiteDebugCounterClick = 0;

                    AnalyticsManager.LogEvent("Test", "ShowingAdsDebugButtons", "None", 0);
                }
                else
                {
                    Debug.LogErrorFormat("{0}:{1}(), Disabled by RemoteSettings", name, "ShowTestSuiteDebugClick");
                }

            }
        }

        /// <summary>
        /// Debug method to show and hide banner.
        /// </summary>
        [Button]
        public void ToggleBannerVisiblityDebug()
        {
            // Flips the HeyZap wrapper's visibility property directly, without the remote-settings
            // check that ShowBanner applies.
            HeyZapMediation.IsBannerVisible = !HeyZapMediation.IsBannerVisible;
        }
        #endregion
        //---------------------------------------------------------
        #region Context Menu
        #endregion
        //---------------------------------------------------------
    }
}
