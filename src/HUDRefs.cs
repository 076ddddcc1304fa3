/*
 * Registers itself as HUDManager.HUDRefs at init. HUDManager.ShowScore reaches ScoreGameObject
 * through it, so ShowScore depends on this init having run.
 */
using LorvaTor;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HUDRefs : LifeCycleAttacher, IInitializationEvents
{
	public Transform HUDParent;

	[NotNull]
	public GameObject ScoreGameObject;

	protected override int GetExecutionOrder() { return -400; }

	public virtual void OnInit_AppLaunch() { }

	public virtual void OnInit_Init()
	{
		HUDManager.HUDRefs = this;
	}	
}
