using UnityEngine;

namespace Controllers.GameAnalytics
{
    /// <summary>
    /// The adapter the program uses: no analytics service is reached here, so each event and screen is written to
    /// the log.
    /// </summary>
    public class DebugLogAnalyticsAdapter : IAnalyticsAdapter
    {
        public void LogEvent(string category, string action, string label, long value)
        {
            Debug.Log("Analytics event: " + category + ", " + action + ", " + label + ", " + value);
        }

        public void LogScreen(string screenName)
        {
            Debug.Log("Analytics screen: " + screenName);
        }
    }
}
