using System.Collections.Generic;
using LorvaTor;

namespace ColorTwist {
	public class _AnalyticsManager : LifeCycleAttacher {
		private static _AnalyticsManager m_Instance;
		/// <summary>
		/// Timed events still open.
		/// </summary>
		public List<ColorZigZag.Constants.eAnalyticsEvents> EventsState = new List<ColorZigZag.Constants.eAnalyticsEvents>();

		public static _AnalyticsManager Instance {
			get {
				if (m_Instance == null)
					m_Instance = FindObjectOfType<_AnalyticsManager>();
				return m_Instance;
			}
		}

		/// <summary>
		/// Closes the timed event and logs it, with whether it completed as the label.
		/// </summary>
		public void EndReportAnalytics(ColorZigZag.Constants.eAnalyticsEvents i_Event, bool i_IsCompleted) {
			EventsState.Remove(i_Event);
			AnalyticsManager.LogEvent(ColorZigZag.Constants.eAnalyticsValues.log_timed_event.ToString(), i_Event.ToString(), i_IsCompleted.ToString(), 0);
		}
	}
}
