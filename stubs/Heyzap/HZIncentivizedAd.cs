// Stand-in for the Heyzap SDK's HZIncentivizedAd (not Heyzap's code): a test-mode reward video, available after Fetch, used up by Show.
using System;

namespace Heyzap
{
	public static class HZIncentivizedAd
	{
		private static bool s_IsAvailable;
		private static Action<string, string> s_DisplayListener;

		public static void Fetch() { s_IsAvailable = true; }

		public static bool IsAvailable() { return s_IsAvailable; }

		public static void SetDisplayListener(Action<string, string> i_Listener) { s_DisplayListener = i_Listener; }

		/// <summary>
		/// The test video is always watched to the end.
		/// </summary>
		public static void Show()
		{
			if (s_IsAvailable)
			{
				s_IsAvailable = false;
				HeyzapAds.Show(s_DisplayListener, "show", "incentivized_result_complete", "hide");
			}
		}
	}
}
