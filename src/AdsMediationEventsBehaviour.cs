/*
 * Forwards ad display results to the LifeCycleManager singleton, passing each ad network name and
 * success flag on unchanged. The base button class lists the IAdsEvents methods, so a UI button
 * can be bound to one of these relays by name.
 */
using UnityEngine;
using LorvaTor;
using Sirenix.OdinInspector;

using System.Reflection;

public class AdsMediationEventsBehaviour : ButtonBehaviour, IAdsEvents
{
	/// <summary>
	/// Limits the button's dropdown and click binding to the methods that IAdsEvents declares.
	/// </summary>
	protected override MethodInfo[] EventMethods => typeof(IAdsEvents).GetMethods();

	#region IAdsEvents
		
		public void OnAds_BannerShown(string i_AdNetwork, bool i_Success)
		{
			Singleton<LifeCycleManager>.Instance.OnAds_BannerShown(i_AdNetwork, i_Success);
		}
		
		public void OnAds_InterstitialShown(string i_AdNetwork, bool i_Success)
		{
			Singleton<LifeCycleManager>.Instance.OnAds_InterstitialShown(i_AdNetwork, i_Success);
		}
		
		public void OnAds_RewardVideoShown(string i_AdNetwork, bool i_Success)
		{
			Singleton<LifeCycleManager>.Instance.OnAds_RewardVideoShown(i_AdNetwork, i_Success);
		}
		

	#endregion
}
