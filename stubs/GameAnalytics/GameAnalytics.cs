// Stand-in for the GameAnalytics SDK (an analytics service): design events are written to the
// log instead of being sent.
namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName, float eventValue)
		{
			UnityEngine.Debug.Log("GameAnalytics design event: " + eventName + " = " + eventValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}
}
