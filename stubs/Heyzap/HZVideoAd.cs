// Stand-in for the Heyzap SDK's HZVideoAd (not Heyzap's code): a test-mode video interstitial, available once HeyzapAds started.
namespace Heyzap
{
	public static class HZVideoAd
	{
		internal static bool s_IsAvailable;

		public static bool IsAvailable() { return s_IsAvailable; }

		/// <summary>
		/// Reports the show to the network callback; no display listener is set for this ad type.
		/// </summary>
		public static void Show()
		{
			if (s_IsAvailable)
			{
				HeyzapAds.Show(null);
			}
		}
	}
}
