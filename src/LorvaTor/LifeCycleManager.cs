/*
 * Acts as the central event hub. Each public forwarder passes an event to the matching
 * LifeCycleList, which calls its members in order. Members join and leave through the public
 * lists' AddIfNotNull and RemoveIfNotNull. Start runs the init sequence once per scene, Update and
 * FixedUpdate forward the per-frame events, and OnDisable sends the end only after Start
 * completed. The launch flag is static and outlives scene reloads, while the lists and IsInit
 * belong to each scene's instance.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace LorvaTor
{
	/// <summary>
	/// Holds every LifeCycleAttacher in the lists of the events it handles and runs the life cycle:
	/// at its Start OnInit_AppLaunch (first scene of the app only), OnInit_Init, OnCoreLoop_Awake and
	/// OnCoreLoop_Start, then IsInit; OnCoreLoop_Update and OnCoreLoop_FixedUpdate each frame;
	/// OnCoreLoop_End when it is disabled as the scene ends. The other events come in from the
	/// managers that forward them.
	/// </summary>
	public class LifeCycleManager : Singleton<LifeCycleManager>
	{
		/// <summary>
		/// Static, so it outlives scene reloads and the launch is sent once per app life.
		/// </summary>
		private static bool s_IsAppLaunched = false;

		/// <summary>
		/// Set only at the end of Start. OnDisable checks it, so a manager disabled before its
		/// Start finished sends no OnCoreLoop_End.
		/// </summary>
		[ReadOnly, ShowInInspector]
		public bool IsInit { get; private set; }

		#region Lists
		/// <summary>
		/// Each list calls its members lowest order first, equal orders in join order. It sends
		/// from a copy, so members may join or leave from inside a callback.
		/// </summary>
		public readonly LifeCycleList<IInitializationEvents>	IInitializationEventsList	= new LifeCycleList<IInitializationEvents>();
		public readonly LifeCycleList<ISceneEvents>				ISceneEventsList			= new LifeCycleList<ISceneEvents>();
		public readonly LifeCycleList<ICoreLoopEvents>			ICoreLoopEventsList			= new LifeCycleList<ICoreLoopEvents>();
		public readonly LifeCycleList<IMouseInputEvents>		IMouseInputEventsList		= new LifeCycleList<IMouseInputEvents>();
		public readonly LifeCycleList<IKeyboardInputEvents>		IKeyboardInputEventsList	= new LifeCycleList<IKeyboardInputEvents>();
		public readonly LifeCycleList<IStorageEvents>			IStorageEventsList			= new LifeCycleList<IStorageEvents>();
		public readonly LifeCycleList<IGameLoopEvents>			IGameLoopEventsList			= new LifeCycleList<IGameLoopEvents>();
		public readonly LifeCycleList<ILevelEvents>				ILevelEventsList			= new LifeCycleList<ILevelEvents>();
		public readonly LifeCycleList<ISocialEvents>			ISocialEventsList			= new LifeCycleList<ISocialEvents>();
		public readonly LifeCycleList<IMenuEvents>				IMenuEventsList				= new LifeCycleList<IMenuEvents>();
		public readonly LifeCycleList<IRemoteSettingsEvents>	IRemoteSettingsEventsList	= new LifeCycleList<IRemoteSettingsEvents>();
		public readonly LifeCycleList<IAdsEvents>				IAdsEventsList				= new LifeCycleList<IAdsEvents>();
		public readonly LifeCycleList<IIAPEvents>				IAPEventsList				= new LifeCycleList<IIAPEvents>();
		#endregion

		#region Life cycle
		private void Start()
		{
			// On a scene reload a new instance runs Start, but the static flag is already true.
			// Example: the first scene sends AppLaunch, Init, Awake and Start; after
			// ReloadMainScene the new scene sends only Init, Awake and Start.
			if (!s_IsAppLaunched)
			{
				s_IsAppLaunched = true;
				IInitializationEventsList.Send(item => item.OnInit_AppLaunch());
			}
			// Every init handler finishes before any awake handler runs, so values set in
			// OnInit_Init, such as MenuManager's MenuScreensRefs, are in place for
			// OnCoreLoop_Awake.
			IInitializationEventsList.Send(item => item.OnInit_Init());
			// Goes through the public OnCoreLoop_Awake, which other code may also call to send the
			// awake event again.
			OnCoreLoop_Awake();
			ICoreLoopEventsList.Send(item => item.OnCoreLoop_Start());
			// Set after all start handlers have returned. If one throws, IsInit stays false and
			// OnDisable sends no end.
			IsInit = true;
		}

		private void Update()
		{
			ICoreLoopEventsList.Send(item => item.OnCoreLoop_Update());
		}

		private void FixedUpdate()
		{
			ICoreLoopEventsList.Send(item => item.OnCoreLoop_FixedUpdate());
		}

		/// <summary>
		/// Runs when the scene is unloaded; the attachers still listed then get the end.
		/// </summary>
		private void OnDisable()
		{
			// Guards the case where the manager is disabled before Start ran, when no member had
			// been started.
			if (IsInit)
			{
				ICoreLoopEventsList.Send(item => item.OnCoreLoop_End());
			}
		}

		public void OnCoreLoop_Awake()
		{
			ICoreLoopEventsList.Send(item => item.OnCoreLoop_Awake());
		}
		#endregion

		#region Game loop
		/// <summary>
		/// Each forwarder passes its arguments unchanged to every member of that interface's list.
		/// With an empty list nothing happens.
		/// </summary>
		public void OnGame_ModeSelection(eGameMode i_GameMode)	{ IGameLoopEventsList.Send(item => item.OnGame_ModeSelection(i_GameMode)); }
		public void OnGame_Start()								{ IGameLoopEventsList.Send(item => item.OnGame_Start()); }
		public void OnGame_Reset()								{ IGameLoopEventsList.Send(item => item.OnGame_Reset()); }
		public void OnGame_Pause()								{ IGameLoopEventsList.Send(item => item.OnGame_Pause()); }
		public void OnGame_UnPause()							{ IGameLoopEventsList.Send(item => item.OnGame_UnPause()); }
		public void OnGame_Continue()							{ IGameLoopEventsList.Send(item => item.OnGame_Continue()); }
		public void OnGame_OnGamePreOver()						{ IGameLoopEventsList.Send(item => item.OnGame_OnGamePreOver()); }
		public void OnGame_OnGameOver()							{ IGameLoopEventsList.Send(item => item.OnGame_OnGameOver()); }
		#endregion

		#region Level
		/// <summary>
		/// Level events reach only members of the ILevelEvents list, in its order.
		/// </summary>
		public void OnLevel_Start(LevelData i_LevelData)		{ ILevelEventsList.Send(item => item.OnLevel_Start(i_LevelData)); }
		public void OnLevel_Complete(LevelData i_LevelData)		{ ILevelEventsList.Send(item => item.OnLevel_Complete(i_LevelData)); }
		public void OnLevel_Fail(LevelData i_LevelData)			{ ILevelEventsList.Send(item => item.OnLevel_Fail(i_LevelData)); }
		#endregion

		#region Input
		/// <summary>
		/// The clicked object and drag delta come from the caller unchanged; this class does no hit
		/// testing of its own.
		/// </summary>
		public void OnMouse_Down(GameObject i_ObjectClicked)		{ IMouseInputEventsList.Send(item => item.OnMouse_Down(i_ObjectClicked)); }
		public void OnMouse_Hold(GameObject i_ObjectClicked)		{ IMouseInputEventsList.Send(item => item.OnMouse_Hold(i_ObjectClicked)); }
		public void OnMouse_Up(GameObject i_ObjectClicked)			{ IMouseInputEventsList.Send(item => item.OnMouse_Up(i_ObjectClicked)); }
		public void OnMouse_Click(GameObject i_ObjectClicked)		{ IMouseInputEventsList.Send(item => item.OnMouse_Click(i_ObjectClicked)); }
		public void OnMouse_DoubleClick(GameObject i_ObjectClicked)	{ IMouseInputEventsList.Send(item => item.OnMouse_DoubleClick(i_ObjectClicked)); }
		public void OnMouse_Press(GameObject i_ObjectClicked)		{ IMouseInputEventsList.Send(item => item.OnMouse_Press(i_ObjectClicked)); }
		public void OnMouse_Drag(GameObject i_ObjectClicked, Vector2 i_DeltaVector) { IMouseInputEventsList.Send(item => item.OnMouse_Drag(i_ObjectClicked, i_DeltaVector)); }

		public void OnKeyboard_KeyDown(KeyCode i_KeyCode)			{ IKeyboardInputEventsList.Send(item => item.OnKeyboard_KeyDown(i_KeyCode)); }
		public void OnKeyboard_KeyHold(KeyCode i_KeyCode)			{ IKeyboardInputEventsList.Send(item => item.OnKeyboard_KeyHold(i_KeyCode)); }
		public void OnKeyboard_KeyUp(KeyCode i_KeyCode)				{ IKeyboardInputEventsList.Send(item => item.OnKeyboard_KeyUp(i_KeyCode)); }
		#endregion

		#region Storage
		public void OnStorage_DataSaved()									{ IStorageEventsList.Send(item => item.OnStorage_DataSaved()); }
		public void OnStorage_DataLoaded(StorageData i_StorageData)			{ IStorageEventsList.Send(item => item.OnStorage_DataLoaded(i_StorageData)); }
		public void OnStorage_DataValueChanged(StorageData i_StorageData)	{ IStorageEventsList.Send(item => item.OnStorage_DataValueChanged(i_StorageData)); }
		#endregion

		#region Remote settings
		/// <summary>
		/// RemoteSettingsManager calls these two after its own update or timeout handling.
		/// </summary>
		public void OnRemote_SettingsUpdate(GameRemoteSettings i_GameRemoteSettings)	{ IRemoteSettingsEventsList.Send(item => item.OnRemote_SettingsUpdate(i_GameRemoteSettings)); }
		public void OnRemote_SettingsTimeout(GameRemoteSettings i_GameRemoteSettings)	{ IRemoteSettingsEventsList.Send(item => item.OnRemote_SettingsTimeout(i_GameRemoteSettings)); }
		#endregion

		#region Ads
		public void OnAds_BannerShown(string i_AdNetwork, bool i_Success)		{ IAdsEventsList.Send(item => item.OnAds_BannerShown(i_AdNetwork, i_Success)); }
		public void OnAds_InterstitialShown(string i_AdNetwork, bool i_Success)	{ IAdsEventsList.Send(item => item.OnAds_InterstitialShown(i_AdNetwork, i_Success)); }
		public void OnAds_RewardVideoShown(string i_AdNetwork, bool i_Success)	{ IAdsEventsList.Send(item => item.OnAds_RewardVideoShown(i_AdNetwork, i_Success)); }
		#endregion
	}
}
