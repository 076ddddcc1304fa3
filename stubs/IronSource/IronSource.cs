// Stand-in for the IronSource SDK's IronSource agent (not IronSource's code): a test-mode network whose loads succeed at once, no real network.
using UnityEngine;

public class IronSource
{
	public static IronSource Agent { get; } = new IronSource();

	private bool m_IsInterstitialReady;
	private bool m_IsRewardedVideoAvailable;

	/// <summary>
	/// A rewarded-video unit loads its video by itself and reports it available.
	/// </summary>
	public void init(string i_AppKey, params string[] i_AdUnits)
	{
		if (System.Array.IndexOf(i_AdUnits, IronSourceAdUnits.REWARDED_VIDEO) >= 0)
		{
			m_IsRewardedVideoAvailable = true;
			IronSourceEvents.onRewardedVideoAvailabilityChangedEvent?.Invoke(true);
		}
	}

	public void validateIntegration() { Debug.Log("IronSource: integration validated (test mode)"); }

	public void setAdaptersDebug(bool i_Enabled) { }

	public void onApplicationPause(bool i_IsPaused) { Debug.Log("IronSource: application " + (i_IsPaused ? "paused" : "resumed")); }

	public void loadBanner(IronSourceBannerSize i_Size, IronSourceBannerPosition i_Position) { IronSourceEvents.onBannerAdLoadedEvent?.Invoke(); }

	public void destroyBanner() { }

	public void displayBanner() { }

	public void hideBanner() { }

	public void loadInterstitial()
	{
		m_IsInterstitialReady = true;
		IronSourceEvents.onInterstitialAdReadyEvent?.Invoke();
	}

	public bool isInterstitialReady() { return m_IsInterstitialReady; }

	/// <summary>
	/// Uses up the loaded interstitial; the next show needs another loadInterstitial.
	/// </summary>
	public void showInterstitial()
	{
		if (m_IsInterstitialReady)
		{
			m_IsInterstitialReady = false;
			IronSourceEvents.onInterstitialAdOpenedEvent?.Invoke();
			IronSourceEvents.onInterstitialAdShowSucceededEvent?.Invoke();
			IronSourceEvents.onInterstitialAdClosedEvent?.Invoke();
		}
	}

	public bool isRewardedVideoAvailable() { return m_IsRewardedVideoAvailable; }

	/// <summary>
	/// The test video is always watched to the end; the next one is ready at once.
	/// </summary>
	public void showRewardedVideo()
	{
		if (m_IsRewardedVideoAvailable)
		{
			IronSourceEvents.onRewardedVideoAdOpenedEvent?.Invoke();
			IronSourceEvents.onRewardedVideoAdStartedEvent?.Invoke();
			IronSourceEvents.onRewardedVideoAdEndedEvent?.Invoke();
			IronSourceEvents.onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement("DefaultRewardedVideo"));
			IronSourceEvents.onRewardedVideoAdClosedEvent?.Invoke();
		}
	}
}
