/*
 * Declares the callback sets that LifeCycleManager fans out. It keeps one LifeCycleList per event
 * interface here and sends each event to that list's members. ISceneEvents, ISocialEvents and
 * IMenuEvents declare no members. IAdDebugButton, IMediator and IAnalyticsDetails are not event
 * sets: they describe ads calls, a level restart and the strings that AnalyticsManagerBase logs.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace LorvaTor
{
	public interface IInitializationEvents
	{
		/// <summary>
		/// Sent only in the first scene of an app run, before OnInit_Init, while OnInit_Init comes
		/// in every scene.
		/// </summary>
		void OnInit_AppLaunch();
		void OnInit_Init();
	}

	public interface ICoreLoopEvents
	{
		/// <summary>
		/// LifeCycleManager sends this at its own Start, after every init handler, so it follows
		/// OnInit_Init rather than Unity's Awake.
		/// </summary>
		void OnCoreLoop_Awake();
		void OnCoreLoop_Start();
		void OnCoreLoop_End();
		void OnCoreLoop_Update();
		void OnCoreLoop_FixedUpdate();
	}

	public interface IGameLoopEvents
	{
		void OnGame_ModeSelection(eGameMode i_GameMode);
		void OnGame_Start();
		void OnGame_Reset();
		void OnGame_Pause();
		void OnGame_UnPause();
		void OnGame_Continue();
		void OnGame_OnGamePreOver();
		void OnGame_OnGameOver();
	}

	public interface ILevelEvents
	{
		void OnLevel_Start(LevelData i_LevelData);
		void OnLevel_Complete(LevelData i_LevelData);
		void OnLevel_Fail(LevelData i_LevelData);
	}

	public interface IStorageEvents
	{
		void OnStorage_DataSaved();
		void OnStorage_DataLoaded(StorageData i_StorageData);
		void OnStorage_DataValueChanged(StorageData i_StorageData);
	}

	public interface IMouseInputEvents
	{
		void OnMouse_Down(GameObject i_ObjectClicked);
		void OnMouse_Hold(GameObject i_ObjectClicked);
		void OnMouse_Up(GameObject i_ObjectClicked);
		void OnMouse_Click(GameObject i_ObjectClicked);
		void OnMouse_DoubleClick(GameObject i_ObjectClicked);
		void OnMouse_Press(GameObject i_ObjectClicked);
		void OnMouse_Drag(GameObject i_ObjectClicked, Vector2 i_DeltaVector);
	}

	public interface IKeyboardInputEvents
	{
		void OnKeyboard_KeyDown(KeyCode i_KeyCode);
		void OnKeyboard_KeyHold(KeyCode i_KeyCode);
		void OnKeyboard_KeyUp(KeyCode i_KeyCode);
	}

	public interface IAdsEvents
	{
		void OnAds_BannerShown(string i_AdNetwork, bool i_Success);
		void OnAds_InterstitialShown(string i_AdNetwork, bool i_Success);
		void OnAds_RewardVideoShown(string i_AdNetwork, bool i_Success);
	}

	public interface IIAPEvents
	{
		void OnIAP_PurchaseComplete(Product i_Product);
		void OnIAP_PurchaseRestoreComplete(Product i_Product);
		void OnIAP_PurchaseFailed(Product i_Product, PurchaseFailureReason i_Reason);
		void OnIAP_PurchaseRestoreFailed(Product i_Product, PurchaseFailureReason i_Reason);
	}

	public interface IRemoteSettingsEvents
	{
		/// <summary>
		/// RemoteSettingsManager forwards an update when one arrives. The timeout comes only if no
		/// update was received within its timeout after the scene started.
		/// </summary>
		void OnRemote_SettingsUpdate(GameRemoteSettings i_GameRemoteSettings);
		void OnRemote_SettingsTimeout(GameRemoteSettings i_GameRemoteSettings);
	}

	public interface ISceneEvents
	{
	}

	public interface ISocialEvents
	{
	}

	public interface IMenuEvents
	{
	}

	/// <summary>
	/// The ads calls that debug buttons offer.
	/// </summary>
	public interface IAdDebugButton
	{
		void RequestBanner();
		void ShowBanner();
		void HideBanner();
		void RequestInterstital();
		void ShowInterstitial();
		void ShowRewardVideo();
		void ShowRewardVideo(Action<string> i_RewardCallback);
		void ShowTestSuite();
		bool IsInterstitialLoaded();
		bool IsRewardVideoLoaded();
	}

	public interface IMediator
	{
		void RestartLevel();
	}

	public interface IAnalyticsDetails
	{
		/// <summary>
		/// AnalyticsManagerBase logs these three as the labels of its Game:Launch, Game:GameOver
		/// and Game:Start events respectively.
		/// </summary>
		string m_GameLaunchDetails { get; }
		string m_ScoreDetails { get; }
		string m_SessionDetails { get; }
	}
}
