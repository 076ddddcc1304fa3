// Stand-in for the GameAnalytics SDK, GameAnalyticsSDK (not its maker's code): every event goes to the log.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Start,
		Complete,
		Fail
	}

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
