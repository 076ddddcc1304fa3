/*
 * Base for components that take part in the LifeCycleManager event lists. OnEnable adds the object
 * to each list and OnDisable removes it, so a disabled component gets no events and re-enabling
 * registers it again. The manager properties look up Managers.Instance.Global on every access and
 * cache nothing.
 */
using ExecutionOrder;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Utilities;

namespace LorvaTor
{
    /// <summary>
    /// GetExecutionOrder, not this attribute, supplies the order value passed to the event lists
    /// below.
    /// </summary>
    [ExecutionOrder(-7000)]
    public abstract class LifeCycleAttacher : SerializedMonoBehaviour
	{
		protected LifeCycleAttacher()
		{
		}

		/// <summary>
		/// Default order for every list registration; subclasses override it, for example
		/// InputManagerBase with -3000 and LevelManagerBase with -2600.
		/// </summary>
		protected virtual int GetExecutionOrder()
		{
			return -250;
		}

		#region Managers
			/// <summary>
			/// Each property reads through Managers.Instance on every call, so it always returns
			/// the current manager, and Managers.Instance must be set when it is called.
			/// </summary>
			protected GameSceneManager								GameSceneManager					=> Managers.Instance.Global.Scene;
			protected InputManager									InputManager						=> Managers.Instance.Global.Input;
			protected GameManager									GameManager							=> Managers.Instance.Global.Game;
			protected LevelManager									LevelManager						=> Managers.Instance.Global.Level;
			protected MenuManager									MenuManager							=> Managers.Instance.Global.Menu;
			protected HUDManager									HUDManager							=> Managers.Instance.Global.HUD;
			protected SoundManager									SoundManager						=> Managers.Instance.Global.Sound;
			protected StorageManager								StorageManager						=> Managers.Instance.Global.Storage;
			protected PoolManager									PoolManager							=> Managers.Instance.Global.Pool;
			protected AdsMediationManager							AdsMediationManager					=> Managers.Instance.Global.Ads;
			protected SocialManager									SocialManager						=> Managers.Instance.Global.Social;
			protected iAPManager									iAPManager							=> Managers.Instance.Global.InAppPurchase;
			protected NotificationsManager							NotificationsManager				=> Managers.Instance.Global.Notifications;
			protected AnalyticsManager								AnalyticsManager					=> Managers.Instance.Global.Analytics;
			protected RemoteSettingsManager							RemoteSettingsManager				=> Managers.Instance.Global.RemoteSettings;
		#endregion


		#region Addidng to list so all scripts react
			/// <summary>
			/// Subclasses that override OnEnable or OnDisable must call the base, or the object is
			/// never registered or never removed.
			/// </summary>
			public virtual void OnEnable()
			{
				// The as cast gives null for each interface this object does not implement, and
				// that null is what AddIfNotNull receives, so one method serves every subclass.
				// The order is read from the virtual GetExecutionOrder at enable time.
				LifeCycleManager.Instance.IInitializationEventsList.AddIfNotNull(	this as IInitializationEvents, 	null,						GetExecutionOrder());		
				LifeCycleManager.Instance.ISceneEventsList.AddIfNotNull(			this as ISceneEvents, 			typeof(GameSceneManagerBase),			GetExecutionOrder());		
				LifeCycleManager.Instance.ICoreLoopEventsList.AddIfNotNull(			this as ICoreLoopEvents, 		null,						GetExecutionOrder());
				LifeCycleManager.Instance.IMouseInputEventsList.AddIfNotNull(		this as IMouseInputEvents, 		typeof(InputManagerBase),				GetExecutionOrder());
				LifeCycleManager.Instance.IKeyboardInputEventsList.AddIfNotNull(	this as IKeyboardInputEvents, 	typeof(InputManagerBase),				GetExecutionOrder());
				LifeCycleManager.Instance.IStorageEventsList.AddIfNotNull(			this as IStorageEvents, 		typeof(StorageManagerBase),				GetExecutionOrder());
				LifeCycleManager.Instance.IGameLoopEventsList.AddIfNotNull(			this as IGameLoopEvents, 		typeof(GameManagerBase),				GetExecutionOrder());
				LifeCycleManager.Instance.ILevelEventsList.AddIfNotNull(			this as ILevelEvents, 			typeof(LevelManagerBase),				GetExecutionOrder());
				LifeCycleManager.Instance.ISocialEventsList.AddIfNotNull(			this as ISocialEvents, 			typeof(SocialManagerBase),				GetExecutionOrder());
				LifeCycleManager.Instance.IMenuEventsList.AddIfNotNull(				this as IMenuEvents, 			typeof(MenuManagerBase),				GetExecutionOrder());
				LifeCycleManager.Instance.IRemoteSettingsEventsList.AddIfNotNull(	this as IRemoteSettingsEvents, 	typeof(RemoteSettingsManager),				GetExecutionOrder());
				LifeCycleManager.Instance.IAdsEventsList.AddIfNotNull(				this as IAdsEvents, 			null,						GetExecutionOrder());
				LifeCycleManager.Instance.IAPEventsList.AddIfNotNull(				this as	IIAPEvents, 			typeof(iAPManagerBase),				GetExecutionOrder());
			}
		#endregion

		#region Removing from list so that it doesnt exist when script reacrted
			public virtual void OnDisable()
			{
				// Removal is skipped when no LifeCycleManager instance exists, since every line
				// below dereferences it.
				if(LifeCycleManager.Instance == null)
				{
					return;
				}

				// Each removal mirrors one registration in OnEnable, so a list added there must
				// also be removed here.
				LifeCycleManager.Instance.IInitializationEventsList.RemoveIfNotNull(this as IInitializationEvents);
				LifeCycleManager.Instance.ISceneEventsList.RemoveIfNotNull(			this as ISceneEvents);
				LifeCycleManager.Instance.ICoreLoopEventsList.RemoveIfNotNull(		this as ICoreLoopEvents);
				LifeCycleManager.Instance.IMouseInputEventsList.RemoveIfNotNull(	this as IMouseInputEvents);
				LifeCycleManager.Instance.IKeyboardInputEventsList.RemoveIfNotNull(	this as IKeyboardInputEvents);
				LifeCycleManager.Instance.IStorageEventsList.RemoveIfNotNull(		this as IStorageEvents);
				LifeCycleManager.Instance.IGameLoopEventsList.RemoveIfNotNull(		this as IGameLoopEvents);
				LifeCycleManager.Instance.ILevelEventsList.RemoveIfNotNull(			this as ILevelEvents);
				LifeCycleManager.Instance.ISocialEventsList.RemoveIfNotNull(		this as ISocialEvents);
				LifeCycleManager.Instance.IMenuEventsList.RemoveIfNotNull(			this as IMenuEvents);
				LifeCycleManager.Instance.IRemoteSettingsEventsList.RemoveIfNotNull(	this as IRemoteSettingsEvents);
				LifeCycleManager.Instance.IAdsEventsList.RemoveIfNotNull(			this as IAdsEvents);
				LifeCycleManager.Instance.IAPEventsList.RemoveIfNotNull(			this as IIAPEvents);
			}

		#endregion
		
	}
}
