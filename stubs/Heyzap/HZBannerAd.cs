// Stand-in for the Heyzap SDK's HZBannerAd and HZBannerShowOptions (not Heyzap's code): a test-mode banner that always loads.
using System;

namespace Heyzap
{
	public class HZBannerShowOptions
	{
		public string Position;
	}

	public static class HZBannerAd
	{
		private static Action<string, string> s_DisplayListener;

		public static void SetDisplayListener(Action<string, string> i_Listener) { s_DisplayListener = i_Listener; }

		public static void ShowWithOptions(HZBannerShowOptions i_Options) { HeyzapAds.Show(s_DisplayListener, "loaded"); }

		public static void Hide() { }
	}
}
