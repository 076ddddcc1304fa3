/*
 * Logs IronSource banner load results: Start subscribes handlers for load success and failure, and
 * each writes the outcome to Unity's error log.
 */
using System;using UnityEngine;public class IronSourceBanner{public IronSourceBanner(){}
public void Start(){IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;Debug.Log("IronSource Banner ctor");}void BannerAdLoadedEvent(){Debug.LogErrorFormat("{0}: {1}",nameof(IronSourceBanner),nameof(BannerAdLoadedEvent));}void BannerAdLoadFailedEvent(IronSourceError i_Error){Debug.LogErrorFormat("{0}: {1} Error:{2}",nameof(IronSourceBanner),nameof(BannerAdLoadFailedEvent),i_Error);}}
