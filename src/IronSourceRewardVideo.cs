/*
 * Logs each IronSource rewarded-video lifecycle event to Unity's error log. Start attaches seven
 * handlers to the static IronSourceEvents events. Each handler prefixes its message with Name and
 * its own method name, and adds the availability flag, placement name or error where the event
 * supplies one. Nothing is subscribed until Start runs.
 */
using System;using System.Runtime.CompilerServices;using UnityEngine;public class IronSourceRewardVideo{public IronSourceRewardVideo(){}
/// <summary>
/// FuncName returns its caller's name because CallerMemberName fills the omitted argument, so
/// handlers call it with no argument.
/// </summary>
public string Name=>nameof(IronSourceRewardVideo);public string FuncName([CallerMemberName] string i_FuncName=""){return i_FuncName;}
/// <summary>
/// Each Start call adds the handlers again, so calling it twice logs every event twice.
/// </summary>
public void Start(){IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;}void RewardedVideoAdOpenedEvent(){Debug.LogErrorFormat("{0}: {1}",Name,FuncName());}void RewardedVideoAdClosedEvent(){Debug.LogErrorFormat("{0}: {1}",Name,FuncName());}void RewardedVideoAvailabilityChangedEvent(bool i_Available){Debug.LogErrorFormat("{0}: {1}, Available: {2}",Name,FuncName(),i_Available);}void RewardedVideoAdStartedEvent(){Debug.LogErrorFormat("{0}: {1}",Name,FuncName());}void RewardedVideoAdEndedEvent(){Debug.LogErrorFormat("{0}: {1}",Name,FuncName());}void RewardedVideoAdRewardedEvent(IronSourcePlacement i_Placement){Debug.LogErrorFormat("{0}: {1}, {2}",Name,FuncName(),i_Placement.getPlacementName());}void RewardedVideoAdShowFailedEvent(IronSourceError i_Error){Debug.LogErrorFormat("{0}: {1} Error:{2}",Name,FuncName(),i_Error);}
}
