// Stand-in for the GameAnalytics SDK (namespace GameAnalyticsSDK): no analytics server, so an
// event prints.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewDesignEvent (string eventName) { Debug.Log ("GameAnalytics design event " + eventName); }
	}
}
