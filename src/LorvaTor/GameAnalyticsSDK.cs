using UnityEngine;

namespace LorvaTor.GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Start,
		Complete,
		Fail
	}

	/// <summary>
	/// The analytics back end AnalyticsManagerBase reports to; here every event goes to the log.
	/// </summary>
	public static class GameAnalytics
	{
		public static void NewDesignEvent(string i_EventId, float i_Value)
		{
			Debug.LogFormat("GameAnalytics design event {0} value {1}", i_EventId, i_Value);
		}

		public static void NewProgressionEvent(GAProgressionStatus i_Status, string i_Progression)
		{
			Debug.LogFormat("GameAnalytics progression event {0} {1}", i_Status, i_Progression);
		}
	}
}
