// Stand-in for the Java Google Analytics plugin (com.UnityGoogleAnalyticsPlugin.GoogleAnalyticsPlugin): logs
// what it is sent; events count only while a tracker runs.
using UnityEngine;

namespace com.UnityGoogleAnalyticsPlugin
{
	public class GoogleAnalyticsPlugin
	{
		static bool tracking;

		public static bool StartTrackerWithAccountID(string accountId, string pageName)
		{
			tracking = true;
			Debug.Log("[analytics] start " + accountId + " page " + pageName);
			return true;
		}

		public static bool TrackeEvent(string category, string action, string label, int value)
		{
			Debug.Log("[analytics] event " + category + "/" + action + "/" + label + "/" + value + (tracking ? "" : " dropped: no tracker"));
			return tracking;
		}

		public static void StopTracker()
		{
			tracking = false;
			Debug.Log("[analytics] stop");
		}
	}
}
