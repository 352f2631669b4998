// Stand-in for the Java Google Analytics plugin (com.UnityGoogleAnalyticsPlugin.GoogleAnalyticsPlugin): logs
// what it is sent; events, page views and custom variables count only while a tracker runs.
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

		public static bool TrackPageView(string page)
		{
			Debug.Log("[analytics] page " + page + (tracking ? "" : " dropped: no tracker"));
			return tracking;
		}

		public static bool SetCustomVariableAtIndex(int index, string name, string value)
		{
			Debug.Log("[analytics] variable " + index + " " + name + "=" + value + (tracking ? "" : " dropped: no tracker"));
			return tracking;
		}

		public static void StopTracker()
		{
			tracking = false;
			Debug.Log("[analytics] stop");
		}
	}
}
