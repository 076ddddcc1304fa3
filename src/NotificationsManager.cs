/*
 * Project-level subclass whose launch override only calls the base.
 */
using LorvaTor;
using Sirenix.OdinInspector;
using UnityEngine;

public class NotificationsManager : NotificationsManagerBase 
{
	public override void OnInit_AppLaunch()
	{
		base.OnInit_AppLaunch();
	}
}
