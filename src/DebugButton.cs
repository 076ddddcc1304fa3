/*
 * Lets debug buttons drive the global ads manager: each IAdDebugButton method forwards one
 * request, show, hide or status check to Managers.Instance.Global.Ads. The base button class binds
 * a button to one of these methods by name and calls it with null arguments.
 */
using UnityEngine;
using LorvaTor;
using Sirenix.OdinInspector;
using System;
using System.Reflection;
using Sirenix.Utilities;

public class DebugButton : ButtonBehaviour, IAdDebugButton
{
    protected override MethodInfo[] EventMethods => typeof(IAdDebugButton).GetMethods();

    #region IAdDebugButton


    public void RequestBanner()
    {
        Managers.Instance.Global.Ads.RequestBanner();
    }

    public void ShowBanner()
    {
        Managers.Instance.Global.Ads.ShowBanner ();
    }

    public void HideBanner()
    {
        Managers.Instance.Global.Ads.HideBanner ();
    }

    public void RequestInterstital()
    {
        Managers.Instance.Global.Ads.RequestInterstital ();
    }

    public void ShowInterstitial()
    {
        Managers.Instance.Global.Ads.ShowInterstitial();
    }

    public void ShowRewardVideo()
    {
        // With no caller callback, finishing a reward video only writes a log line.
        Managers.Instance.Global.Ads.ShowRewardVideo(i_Network =>
        {
            Debug.LogError("DebugButton: RewardVideo finished");
        });
    }

    /// <summary>
    /// Wraps the caller's callback so it receives the network name first, and the log line follows.
    /// </summary>
    public void ShowRewardVideo(Action<string> i_RewardCallback)
    {
        Managers.Instance.Global.Ads.ShowRewardVideo(i_Network =>
        {
            i_RewardCallback.InvokeSafe(i_Network);
            Debug.LogError("DebugButton: RewardVideo finished");
        });
    }

    public void ShowTestSuite()
    {
        Managers.Instance.Global.Ads.ShowTestSuite ();
    }

    /// <summary>
    /// Return values reach only direct callers; a reflected click through the base class drops
    /// them.
    /// </summary>
    public bool IsInterstitialLoaded()
    {
        return Managers.Instance.Global.Ads.IsInterstitialLoaded();
    }

    public bool IsRewardVideoLoaded()
    {
        return Managers.Instance.Global.Ads.IsRewardVideoLoaded();
    }

    #endregion
}
