/*
 * Drives the game's ad, purchase, analytics, web and notification services through a simulated
 * host and checks what they print. Each test starts from TestWorld.Fresh or MainScene, advances
 * game time with Host.Run or Host.Step, clicks named buttons, then searches the shared text log.
 * LogSince narrows an assertion to one step's output: the log's length is recorded before the
 * step. Purchase tests build an iAPManager on its own and toggle its restore flag. Ad tests wait
 * for the remote-settings timeout to start mediation, and the web test routes HTTP through a
 * process-wide proxy to a local socket server, putting the default proxy back afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ColorTwist;
using ColorZigZag;
using Heyzap;
using LorvaTor;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The services' jobs (S1-S6) through their stand-ins, and the rules they rest on: purchase
/// routing and restore mode, the ads' remote-settings gates, no-fill logging, the reward-video order.
/// </summary>
public class ServiceJobsTests
{
	#region S1-S6
	[Fact]
	public void S1_Ads_start_after_settings_timeout_show_banner_and_reward_video_continues_run()
	{
		TestWorld.MainScene();
		// 4.9 s stays short of the remote-settings timeout, so mediation must not have started
		// yet. The next 0.2 s crosses it, at about 5 s.
		Host.Run(4.9f);
		Assert.DoesNotContain("AdsMediation Initialization...", Log);
		Host.Run(0.2f);
		Assert.Contains("OnRemote_SettingsTimeout", Log);
		Assert.Contains("AdsMediation Initialization...", Log);
		// Pins the banner's first showing between 7.9 s and 8.2 s of game time: still hidden after
		// 2.8 more seconds, visible after 0.3 more.
		Host.Run(2.8f);
		Assert.False(Ads.IsBannerVisible);
		Host.Run(0.3f);
		Assert.True(Ads.IsBannerVisible);
		Assert.Contains("Ad: Shown Banner from network: test", Log);

		Host.Click("TapToStart");
		DieAndWaitForContinue();
		Host.Click("ContinueWithVideo");
		Host.Run(0.5f);
		Assert.Contains("Showing an HeyZap reward video", Log);
		// One watched video is counted in storage, grants one continue and brings the player
		// object back rather than ending the game.
		Assert.Equal(1, TestWorld.Storage.TotalVideosWatched);
		Assert.Equal(1, Managers.Instance.Global.Game.CurrContinuesAmount);
		Assert.True(_GameManager.Instance.Player.gameObject.activeSelf);
		Assert.DoesNotContain("Exception:", Log);
	}

	[Fact]
	public void Ads_debug_buttons_open_on_five_clicks_when_remote_settings_allow_and_reach_the_ads_and_the_ad_events()
	{
		SceneWithAdsStarted();
		Host.Run(3.1f);
		// Four clicks must stay silent, because the remote-settings gate is only reached on the
		// fifth click.
		for (int i = 0; i < 4; i++)
		{
			Host.Click("ShowTestSuiteDebugClick");
		}
		Assert.DoesNotContain("Disabled by RemoteSettings", Log);
		Host.Click("ShowTestSuiteDebugClick");
		Assert.Contains("ShowTestSuiteDebugClick(), Disabled by RemoteSettings", Log);
		Assert.False(Ads.DebugButtons.activeSelf);
		// Settings are updated in place, with no reload. A single further click then opens the
		// buttons.
		Managers.Instance.Global.RemoteSettings.OnRemote_SettingsUpdate(new GameRemoteSettings { IsAdsDebugEnabled = true });
		Host.Click("ShowTestSuiteDebugClick");
		Assert.True(Ads.DebugButtons.activeSelf);
		Assert.Contains("Test:ShowingAdsDebugButtons:None", Log);

		Host.Click("HideBanner");
		Assert.False(Ads.IsBannerVisible);
		Host.Click("ShowBanner");
		Assert.True(Ads.IsBannerVisible);
		// Recording the length before the click limits the next three asserts to what the
		// interstitial printed.
		int from = Log.Length;
		Host.Click("ShowInterstitial");
		Assert.Contains("Ad: Shown Ad from network: test", LogSince(from));
		Assert.Contains("Ad: Shown Interstitial from network: test", LogSince(from));
		Assert.Contains("GameAnalytics design event Ads:HeyZap-Interstitial:test", LogSince(from));
		Host.Click("ShowRewardVideo");
		Assert.Contains("DebugButton: RewardVideo finished", Log);
		Host.Click("ShowTestSuite");
		Assert.Contains("Heyzap: mediation test suite", Log);
		Host.Click("RequestBanner");
		Assert.Contains("RequestBanner() is not implemented", Log);

		// Added to a bare GameObject after the scene is built. It records each ad event it
		// receives, so the three debug clicks below must arrive in this order.
		AdsEventsProbe probe = new GameObject("AdsEventsProbe").AddComponent<AdsEventsProbe>();
		Host.Click("OnAds_BannerShown");
		Host.Click("OnAds_InterstitialShown");
		Host.Click("OnAds_RewardVideoShown");
		Assert.Equal(new[] { "OnAds_BannerShown", "OnAds_InterstitialShown", "OnAds_RewardVideoShown" }, probe.Received);
		Assert.DoesNotContain("Exception:", Log);
	}

	[Fact]
	public void Ads_in_the_editor_start_no_network_reward_at_once_and_allow_the_debug_buttons()
	{
		TestWorld.MainScene();
		// Editor mode is set after the first frame and still decides how the ads start: no network
		// starts, so no banner is visible at 8.2 s.
		Host.IsEditor = true;
		Host.Run(8.2f);
		Assert.False(Ads.IsBannerVisible);
		string network = null;
		// With no network the reward is reported at once, with the network "None", and is not
		// counted as a watched video.
		Ads.ShowRewardVideo(i_Network => network = i_Network);
		Assert.Equal("None", network);
		Assert.Contains("Showing a reward video...", Log);
		Assert.Equal(0, TestWorld.Storage.TotalVideosWatched);
		// In the editor five clicks open the debug buttons with no remote-settings change.
		for (int i = 0; i < 5; i++)
		{
			Host.Click("ShowTestSuiteDebugClick");
		}
		Assert.True(Ads.DebugButtons.activeSelf);
	}

	[Fact]
	public void S2_IronSource_calls_reach_the_agent_and_its_events_reach_the_event_classes()
	{
		TestWorld.Fresh();
		// As a scene component, it starts the agent itself and forwards the app's pause.
		IronSourceMediation ironSource = new GameObject("IronSource").AddComponent<IronSourceMediation>();
		// One frame lets the component start the agent, whose events then fire and are logged by
		// the event classes.
		Host.Step();
		Host.Pause(true);
		Assert.Contains("IronSource: application paused", Log);
		Assert.Contains("IronSourceRewardVideo: RewardedVideoAvailabilityChangedEvent, Available: True", Log);
		Assert.Contains("IronSourceInterstitial: InterstitialAdReadyEvent", Log);
		Assert.Contains("IronSource: integration validated", Log);
		Assert.Contains("IronSourceBanner: BannerAdLoadedEvent", Log);

		ironSource.ShowInterstitial();
		Assert.Contains("Is Interstitial Ready: True", Log);
		Assert.Contains("IronSourceInterstitial: InterstitialAdShowSucceededEvent", Log);
		Assert.Contains("IronSourceInterstitial: InterstitialAdClosedEvent", Log);
		int from = Log.Length;
		// The first show used up the ready interstitial. A second show logs "not ready" and shows
		// nothing, until RequestInterstitial makes one ready again.
		ironSource.ShowInterstitial();
		Assert.Contains("Is Interstitial Ready: False", LogSince(from));
		Assert.DoesNotContain("InterstitialAdShowSucceededEvent", LogSince(from));
		ironSource.RequestInterstitial();
		ironSource.ShowInterstitial();
		Assert.Contains("InterstitialAdShowSucceededEvent", LogSince(from));

		ironSource.ShowRewardVideo();
		Assert.Contains("Is RewardVideo Ready: True", Log);
		Assert.Contains("IronSourceRewardVideo: RewardedVideoAdRewardedEvent, DefaultRewardedVideo", Log);
		from = Log.Length;
		ironSource.HideBanner();
		ironSource.ShowBanner();
		ironSource.RequestBanner();
		// Every banner call on this component logs an error. Distinct collapses repeated lines, so
		// exactly these three lines are checked, in this order.
		Assert.Equal(new[] { "Error: HideBanner", "Error: ShowBanner", "Error: IronSourceBanner: BannerAdLoadedEvent" }, Lines(LogSince(from)).Distinct());

		// Raises the failure events directly, to check that each event class logs the error text.
		IronSourceEvents.onBannerAdLoadFailedEvent(new IronSourceError());
		IronSourceEvents.onInterstitialAdShowFailedEvent(new IronSourceError());
		IronSourceEvents.onRewardedVideoAdShowFailedEvent(new IronSourceError());
		Assert.Contains("IronSourceBanner: BannerAdLoadFailedEvent Error:", Log);
		Assert.Contains("IronSourceInterstitial: InterstitialAdShowFailedEvent Error:", Log);
		Assert.Contains("IronSourceRewardVideo: RewardedVideoAdShowFailedEvent Error:", Log);
	}

	[Fact]
	public void S3_Purchases_billing_answers_unpaid_and_a_completed_purchase_is_routed()
	{
		TestWorld.MainScene();
		// 6 s lets the settings timeout start the services. Billing here never completes a
		// purchase, so the completion is called by hand with a Product made by the test.
		Host.Run(6f);
		iAPManager iap = Managers.Instance.Global.InAppPurchase;
		// Restore mode must be cleared first, or the completion below grants nothing.
		iap.SetIsRestore(false);
		iap.OnIAP_PurchaseComplete(Paid("500_diamonds"));
		Assert.Contains("Error: onPurchased500Diamonds", Log);
	}

	[Fact]
	public void S4_Analytics_logs_launch_start_and_game_over_with_details_and_closes_timed_events()
	{
		TestWorld.MainScene();
		// Logged during MainScene's first frame from an empty save, so every counter is 0.
		Assert.Contains("GameAnalytics design event Game:Launch:GameLaunch-Project: 1 HighScore: 0 TotalAttempts: 0 TotalVideosWatched: 0", Log);
		StorageData storage = TestWorld.Storage;
		// Of these two values only HighScore shows in the start events: the progression event
		// carries 12.
		storage.HighScore = 12;
		storage.Attempts = 4;
		int from = Log.Length;
		Host.Click("TapToStart");
		Host.Run(0.5f);
		Assert.Contains("GameAnalytics design event Game:Start:CurrentScore: 0 SessionAttempts: 0 TotalAttempts: 0", LogSince(from));
		Assert.Contains("GameAnalytics progression event Start 12", LogSince(from));

		DieAndWaitForContinue();
		Host.Click("Close");
		Host.Run(1f);
		// After one death and Close, session and total attempts are both 1. Score and high score
		// are read back from storage because the run changes them.
		Assert.Contains($"GameAnalytics design event Game:GameOver:CurrentScore: {storage.Score} HighScore: {storage.HighScore} SessionAttempts: 1 TotalAttempts: 1 TotalVideosWatched: 0", Log);
		Assert.Contains($"GameAnalytics progression event Fail {storage.Score}", Log);

		// Two timed events are marked open. CloseTimeEvents must log each one as closed and empty
		// the list; Contains does not check the order they are logged in.
		_AnalyticsManager.Instance.EventsState.AddRange(new[] { Constants.eAnalyticsEvents.attempt_length, Constants.eAnalyticsEvents.shop_length });
		_GameManager.Instance.CloseTimeEvents();
		Assert.Empty(_AnalyticsManager.Instance.EventsState);
		Assert.Contains("GameAnalytics design event log_timed_event:shop_length:False", Log);
		Assert.Contains("GameAnalytics design event log_timed_event:attempt_length:False", Log);
		Assert.DoesNotContain("Exception:", Log);
	}

	[Fact]
	public void S5_Version_text_is_fetched_over_HTTP_and_a_network_error_is_logged()
	{
		TestWorld.Fresh();
		// DefaultProxy is process-wide, so the original is kept and restored in finally; otherwise
		// later HTTP requests in the process would go to loopback.
		IWebProxy proxy = HttpClient.DefaultProxy;
		HttpClient.DefaultProxy = s_Proxy;
		try
		{
			WWWHelper www = new GameObject("WWWHelper").AddComponent<WWWHelper>();
			using (LoopbackServer server = new LoopbackServer("1.2.3"))
			{
				s_Proxy.Target = server.Uri;
				string version = null;
				www.GetFacebookVersion(i_Text => version = i_Text);
				// The request completes on another thread, so frames are stepped until the
				// callback has set the text.
				StepUntil(() => version != null);
				Assert.Equal("1.2.3", version);
				Assert.Matches(@"^GET http://[^/\s]+/Version\.txt HTTP/1\.1$", server.RequestLine);
			}

			// The port was free a moment ago and now has no listener, so connecting to it is
			// refused.
			int refusedPort = FreeLoopbackPort();
			s_Proxy.Target = new Uri("http://127.0.0.1:" + refusedPort + "/");
			bool isCalled = false;
			int from = Log.Length;
			www.GetFacebookVersion(i_Text => isCalled = true);
			StepUntil(() => LogSince(from).Contains("Error: "));
			Assert.StartsWith("Error: ", LogSince(from));
			Assert.Contains("127.0.0.1:" + refusedPort, LogSince(from));
			// On a failed request the callback never runs; only an error naming the unreachable
			// proxy address is logged.
			Assert.False(isCalled);
			Assert.DoesNotContain("Exception:", Log);
		}
		finally
		{
			HttpClient.DefaultProxy = proxy;
		}
	}

	[Fact]
	public void S6_Notifications_a_gift_claim_schedules_the_gift_notification()
	{
		TestWorld.MainScene();
		TestWorld.Storage.IsTutorialFinished = true;
		Host.Run(0.1f);
		Host.Click("ClaimGift");
		const string k_Prefix = "Notification scheduled on game_channel for ";
		const string k_Message = ": Your gift is ready! - Come back and claim it.";
		// Exactly one scheduling line is expected. Its fire time lies between the fixed prefix and
		// the fixed message.
		string line = Assert.Single(Lines(Log), i_Line => i_Line.StartsWith(k_Prefix));
		Assert.EndsWith(k_Message, line);
		// Removing the prefix and message lengths from the line's length leaves just the date text
		// to parse.
		DateTime fireTime = DateTime.Parse(line.Substring(k_Prefix.Length, line.Length - k_Prefix.Length - k_Message.Length));
		// The gift notification must fire 13 to 16 s after the stored GiftTime.
		Assert.InRange(fireTime, TestWorld.Storage.GiftTime.AddSeconds(13), TestWorld.Storage.GiftTime.AddSeconds(16));
	}
	#endregion

	#region Rules
	/// <summary>
	/// Routing compares the product id exactly: "150_Diamonds" is not matched and is logged as
	/// unrecognized, while unlock_all and no_ads_iap log nothing here.
	/// </summary>
	[Theory]
	[InlineData("500_diamonds", "Error: onPurchased500Diamonds")]
	[InlineData("unlock_all", null)]
	[InlineData("no_ads_iap", null)]
	[InlineData("150_Diamonds", "Error: Unrecognized productId \"150_Diamonds\"")]
	public void IAP_a_completed_purchase_is_routed_by_its_exact_product_id(string i_ProductId, string i_Logged)
	{
		iAPManager iap = NewIAPManager();
		iap.SetIsRestore(false);
		int from = Log.Length;
		iap.OnIAP_PurchaseComplete(Paid(i_ProductId));
		// A null expected line means the call must leave the log unchanged.
		Assert.Equal(i_Logged == null ? new string[0] : new[] { i_Logged }, Lines(LogSince(from)));
	}

	[Fact]
	public void IAP_completed_purchases_grant_nothing_while_restoring()
	{
		iAPManager iap = NewIAPManager();
		// A new iAPManager starts in restore mode, so this first completion grants nothing.
		iap.OnIAP_PurchaseComplete(Paid("350_diamonds"));
		Assert.Equal(0, Count("onPurchase350Diamonds"));
		iap.SetIsRestore(false);
		iap.OnIAP_PurchaseComplete(Paid("350_diamonds"));
		// A null product is accepted without an exception and grants nothing: the count stays at
		// 1.
		iap.OnIAP_PurchaseComplete(null);
		Assert.Equal(1, Count("onPurchase350Diamonds"));
		iap.SetIsRestore(true);
		// Switching restore mode back on blocks grants again.
		iap.OnIAP_PurchaseComplete(Paid("350_diamonds"));
		Assert.Equal(1, Count("onPurchase350Diamonds"));
	}

	[Fact]
	public void Ads_remote_settings_that_disable_banner_interstitial_and_videos_stop_those_ads()
	{
		TestWorld.MainScene();
		// Receiving settings starts the ads without waiting for the timeout, so 3.1 s is enough to
		// see the initialization.
		Managers.Instance.Global.RemoteSettings.OnRemote_SettingsUpdate(new GameRemoteSettings { IsBannerEnabled = false, IsInterstitialEnabled = false, IsVideosEnabled = false });
		Host.Run(3.1f);
		Assert.Contains("AdsMediation Initialization...", Log);
		bool isRewarded = false;
		Ads.ShowBanner();
		Ads.ShowInterstitial();
		Ads.ShowRewardVideo(i_Network => isRewarded = true);
		Assert.Contains("Banner is disabled by RemoteSettings", Log);
		Assert.Contains("Interstitial is disabled by RemoteSettings", Log);
		Assert.Contains("RewardVideo is disabled by RemoteSettings", Log);
		Assert.DoesNotContain("Ad: Shown", Log);
		Assert.False(Ads.IsBannerVisible);
		Assert.False(isRewarded);
	}

	[Fact]
	public void Ads_reward_video_plays_from_HeyZap_first_and_from_Unity_Ads_when_HeyZap_has_none()
	{
		SceneWithAdsStarted();
		List<string> networks = new List<string>();
		// The first call is served by HeyZap (network "test") and the second by Unity Ads. Both
		// count as watched, giving 2.
		Ads.ShowRewardVideo(networks.Add);
		Ads.ShowRewardVideo(networks.Add);
		Assert.Equal(new[] { "test", "UnityAds" }, networks);
		Assert.Contains("Showing an HeyZap reward video", Log);
		Assert.Contains("Showing a UnityAds reward video", Log);
		Assert.Equal(2, TestWorld.Storage.TotalVideosWatched);
	}

	[Fact]
	public void Ads_no_fill_is_logged_and_rewards_nothing()
	{
		SceneWithAdsStarted();
		bool isRewarded = false;
		// Inside the block neither network has an ad, so each show below takes its no-fill path.
		WithNetworksEmpty(() =>
		{
			Ads.ShowInterstitial();
			Ads.ShowRewardVideo(i_Network => isRewarded = true);
			// Calling HeyZapMediation directly checks its own no-fill logging, separate from the
			// manager's combined message.
			Ads.HeyZapMediation.ShowRewardVideo(i_Network => isRewarded = true);
		});
		Assert.Contains("Error: HeyZapMediation-ShowInterstitial: Interstitial is not available", Log);
		Assert.Contains("GameAnalytics design event Ads:HeyZap-NoFill-Interstitial:", Log);
		Assert.Contains("Error: AdsMediationManager-ShowRewardVideo(): HeyZap + UnityAds return with no-fill", Log);
		Assert.Contains("GameAnalytics design event Ads:HeyZap + UnityAds RewardVideo NoFill:None", Log);
		Assert.Contains("Error: HeyZapMediation-ShowRewardVideo: RewardVideo is not available", Log);
		Assert.Contains("GameAnalytics design event Ads:HeyZap-NoFill-RewardVideo:", Log);
		Assert.False(isRewarded);
	}
	#endregion

	#region Helpers
	/// <summary>
	/// Read again on each use, because every test builds a new world with new managers.
	/// </summary>
	private static AdsMediationManager Ads => Managers.Instance.Global.Ads;

	/// <summary>
	/// The whole log as text. Each read includes everything written up to that moment.
	/// </summary>
	private static string Log => TestWorld.Log.ToString();

	/// <summary>What was logged after the log had i_From characters.</summary>
	private static string LogSince(int i_From) => Log.Substring(i_From);

	/// <summary>
	/// Splits on the platform newline that the log writer puts after each line. Empty entries are
	/// dropped, so a trailing newline adds no blank line.
	/// </summary>
	private static string[] Lines(string i_Text) => i_Text.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

	/// <summary>
	/// Counts non-overlapping occurrences: n matches split the log into n + 1 pieces, so two
	/// matches give three pieces and a count of 2.
	/// </summary>
	private static int Count(string i_Text) => Log.Split(i_Text).Length - 1;

	/// <summary>Scene 0 just after the remote-settings timeout started the ads.</summary>
	private static void SceneWithAdsStarted()
	{
		TestWorld.MainScene();
		// 5.1 s is just past the timeout, which S1 shows starts the ads at about 5 s.
		Host.Run(5.1f);
	}

	/// <summary>A second into the run the ball dies as on a wrong colour (a life left) and the continue screen opens.</summary>
	private static void DieAndWaitForContinue()
	{
		Host.Run(1f);
		// Kill is called a second into the run. The 1.5 s after it gives the continue screen time
		// to show, which is checked by its button text.
		_GameManager.Instance.Player.Kill();
		Host.Run(1.5f);
		Assert.Contains("ContinueWithVideo", Host.ActiveTexts());
	}

	/// <summary>Steps frames until the condition holds, at most 10 s of real time (a web request runs on its own thread).</summary>
	private static void StepUntil(Func<bool> i_Condition)
	{
		// A 5 ms sleep between frames lets the worker thread make progress. When 10 s pass, the
		// loop simply ends and the caller's asserts report the failure.
		for (DateTime end = DateTime.UtcNow.AddSeconds(10); !i_Condition() && DateTime.UtcNow < end; Thread.Sleep(5))
		{
			Host.Step();
		}
	}

	private static iAPManager NewIAPManager()
	{
		TestWorld.Fresh();
		// No scene is loaded: only a LifeCycleManager is created, before the iAPManager is added.
		new GameObject("LifeCycleManager").AddComponent<LifeCycleManager>();
		return new GameObject("iAPManager").AddComponent<iAPManager>();
	}

	/// <summary>Only a test makes a Product: the billing stand-in never pays.</summary>
	private static Product Paid(string i_ProductId) => new Product(new ProductDefinition(i_ProductId));

	/// <summary>
	/// Runs i_Act with HeyZap and Unity Ads holding no ad, as before they started (the stand-ins fill
	/// every request once started, and their statics outlive Fresh), then puts their state back.
	/// </summary>
	private static void WithNetworksEmpty(Action i_Act)
	{
		// Reflection reaches the private availability flags. Unity Ads' isInitialized is changed
		// through its property setter.
		FieldInfo interstitial = typeof(HZInterstitialAd).GetField("s_IsAvailable", BindingFlags.Static | BindingFlags.NonPublic);
		FieldInfo incentivized = typeof(HZIncentivizedAd).GetField("s_IsAvailable", BindingFlags.Static | BindingFlags.NonPublic);
		PropertyInfo unityAds = typeof(Advertisement).GetProperty(nameof(Advertisement.isInitialized));
		// Saved first and restored in finally, because these statics outlive Fresh and would
		// otherwise leave both networks empty for later tests.
		object[] saved = { interstitial.GetValue(null), incentivized.GetValue(null), unityAds.GetValue(null) };
		interstitial.SetValue(null, false);
		incentivized.SetValue(null, false);
		unityAds.SetValue(null, false);
		try
		{
			i_Act();
		}
		finally
		{
			interstitial.SetValue(null, saved[0]);
			incentivized.SetValue(null, saved[1]);
			unityAds.SetValue(null, saved[2]);
		}
	}

	private static int FreeLoopbackPort()
	{
		// Port 0 lets the operating system choose a free port. Stopping the listener frees it
		// again, so a later connection to it is refused unless something else has taken it.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>Hands every HTTP request of the process to Target, so the version host's fixed URL reaches a loopback port.</summary>
	private sealed class LoopbackProxy : IWebProxy
	{
		/// <summary>
		/// Set by the test before each request. GetProxy returns it for every destination and
		/// nothing is bypassed, so no request goes out directly.
		/// </summary>
		public Uri Target;

		public ICredentials Credentials { get; set; }

		public Uri GetProxy(Uri i_Destination) => Target;

		public bool IsBypassed(Uri i_Host) => false;
	}

	private static readonly LoopbackProxy s_Proxy = new LoopbackProxy();

	/// <summary>
	/// A one-request HTTP server on a free 127.0.0.1 port, answering 200 with the body; it stops when disposed.
	/// (HttpListener matches the request's host, which through a proxy is the version host, so a plain
	/// socket serves here.)
	/// </summary>
	private sealed class LoopbackServer : IDisposable
	{
		/// <summary>
		/// Bound to port 0, so the operating system picks the port, and Uri is built from the port
		/// actually bound.
		/// </summary>
		private readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
		private readonly Task<string> m_RequestLine;

		public LoopbackServer(string i_Body)
		{
			m_Listener.Start();
			Uri = new Uri("http://127.0.0.1:" + ((IPEndPoint)m_Listener.LocalEndpoint).Port + "/");
			// The accept runs on a worker task, so the constructor returns before the client
			// connects.
			m_RequestLine = Task.Run(() => serve(i_Body));
		}

		public Uri Uri { get; }

		/// <summary>
		/// Waits up to 10 s for the served request. It returns null on timeout, so the match assert
		/// fails instead of blocking.
		/// </summary>
		public string RequestLine => m_RequestLine.Wait(TimeSpan.FromSeconds(10)) ? m_RequestLine.Result : null;

		private string serve(string i_Body)
		{
			using (TcpClient client = m_Listener.AcceptTcpClient())
			using (NetworkStream stream = client.GetStream())
			{
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string requestLine = reader.ReadLine();
				// The headers end at the first empty line. Reading up to it, or to the end of the
				// stream, drains them before the reply is sent.
				while (!string.IsNullOrEmpty(reader.ReadLine()))
				{
				}
				// Content-Length uses the string length, which equals the byte count only for an
				// ASCII body such as "1.2.3". Connection: close ends the exchange after this one
				// reply.
				stream.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Length: {i_Body.Length}\r\nConnection: close\r\n\r\n{i_Body}"));
				return requestLine;
			}
		}

		/// <summary>
		/// Stopping the listener also unblocks an accept that is still waiting if no request ever
		/// came.
		/// </summary>
		public void Dispose() => m_Listener.Stop();
	}

	/// <summary>A listener of the ad events, as a scene's attacher would be.</summary>
	private sealed class AdsEventsProbe : LifeCycleAttacher, IAdsEvents
	{
		/// <summary>
		/// Event names in the order they arrive; the network and success arguments are ignored.
		/// </summary>
		public readonly List<string> Received = new List<string>();

		public void OnAds_BannerShown(string i_AdNetwork, bool i_Success) => Received.Add(nameof(OnAds_BannerShown));

		public void OnAds_InterstitialShown(string i_AdNetwork, bool i_Success) => Received.Add(nameof(OnAds_InterstitialShown));

		public void OnAds_RewardVideoShown(string i_AdNetwork, bool i_Success) => Received.Add(nameof(OnAds_RewardVideoShown));
	}
	#endregion
}
