// Stand-in for the Heyzap SDK's HZInterstitialAd (not Heyzap's code): a test-mode interstitial, available once HeyzapAds started.
using System;

namespace Heyzap
{
	public static class HZInterstitialAd
	{
		internal static bool s_IsAvailable;
		private static Action<string, string> s_DisplayListener;

		public static bool IsAvailable() { return s_IsAvailable; }

		public static void SetDisplayListener(Action<string, string> i_Listener) { s_DisplayListener = i_Listener; }

		public static void Show()
		{
			if (s_IsAvailable)
			{
				HeyzapAds.Show(s_DisplayListener, "show", "hide");
			}
		}
	}
}
