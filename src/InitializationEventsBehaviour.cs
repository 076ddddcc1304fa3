/*
 * Exposes the core loop hooks to the button binding, and only Awake does anything: it logs and
 * forwards to LifeCycleManager.
 */
using UnityEngine;
using System.Reflection;
using LorvaTor;
using Sirenix.OdinInspector;

public class InitializationEventsBehaviour : ButtonBehaviour, ICoreLoopEvents
{
	protected override MethodInfo[] EventMethods => typeof(ICoreLoopEvents).GetMethods();

	#region IMonoBehaviour

		public virtual void OnCoreLoop_Awake()
		{
			Debug.LogError ("SSSS");
			Singleton<LifeCycleManager>.Instance.OnCoreLoop_Awake ();
		}
		
		public virtual void OnCoreLoop_Start()
		{}
		
		public virtual void OnCoreLoop_End()
		{}

		public virtual void OnCoreLoop_Update()
		{}

		public virtual void OnCoreLoop_FixedUpdate()
		{}
		
	#endregion
}
