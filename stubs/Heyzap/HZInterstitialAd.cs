// Stand-in for the Heyzap SDK's HZInterstitialAd (not Heyzap's code): a test-mode interstitial, available once HeyzapAds started.
using System;

namespace Heyzap
{
	public static class HZInterstitialAd
	{
		internal static bool s_IsAvailable;

		public static bool IsAvailable() { return s_IsAvailable; }

		/// <summary>
		/// The scripts show interstitials through HZVideoAd, so no HZInterstitialAd is ever shown and this listener is never called.
		/// </summary>
		public static void SetDisplayListener(Action<string, string> i_Listener) { }
	}
}
