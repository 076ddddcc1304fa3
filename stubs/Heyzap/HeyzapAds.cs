// Stand-in for the Heyzap mediation SDK's HeyzapAds (not Heyzap's code): a test-mode network, no real network.
using System;
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		/// <summary>
		/// The network name every callback reports.
		/// </summary>
		private const string k_Network = "test";

		private static Action<string, string> s_NetworkCallbackListener;

		public static void SetGdprConsent(bool i_Consent) { }

		public static void SetNetworkCallbackListener(Action<string, string> i_Listener) { s_NetworkCallbackListener = i_Listener; }

		/// <summary>
		/// Starting fetches interstitials by itself; incentivized ads wait for HZIncentivizedAd.Fetch.
		/// </summary>
		public static void Start(string i_PublisherId, int i_Flags)
		{
			HZInterstitialAd.s_IsAvailable = true;
		}

		public static void ShowMediationTestSuite() { Debug.Log("Heyzap: mediation test suite (test mode: network \"" + k_Network + "\" ready)"); }

		/// <summary>
		/// A show: the network callback "show", then each display state in order.
		/// </summary>
		internal static void Show(Action<string, string> i_DisplayListener, params string[] i_States)
		{
			s_NetworkCallbackListener?.Invoke(k_Network, "show");
			foreach (string state in i_States)
			{
				i_DisplayListener?.Invoke(state, "");
			}
		}
	}
}
