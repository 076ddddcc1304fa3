// Stand-in for the IronSource SDK's IronSourceEvents (not IronSource's code): the static ad events the scripts subscribe to (plain delegates, so a test may raise one).
using System;

public static class IronSourceEvents
{
	public static Action onBannerAdLoadedEvent;
	public static Action<IronSourceError> onBannerAdLoadFailedEvent;

	public static Action onInterstitialAdReadyEvent;
	public static Action<IronSourceError> onInterstitialAdLoadFailedEvent;
	public static Action onInterstitialAdShowSucceededEvent;
	public static Action<IronSourceError> onInterstitialAdShowFailedEvent;
	public static Action onInterstitialAdClickedEvent;
	public static Action onInterstitialAdOpenedEvent;
	public static Action onInterstitialAdClosedEvent;
	public static Action onInterstitialAdRewardedEvent;

	public static Action onRewardedVideoAdOpenedEvent;
	public static Action onRewardedVideoAdClosedEvent;
	public static Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static Action onRewardedVideoAdStartedEvent;
	public static Action onRewardedVideoAdEndedEvent;
	public static Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
}
