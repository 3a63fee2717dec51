namespace Controllers.GameAnalytics
{
    /// <summary>
    /// Where the game reports its events and screens.
    /// </summary>
    public interface IAnalyticsAdapter
    {
        void LogEvent(string category, string action, string label, long value);

        void LogScreen(string screenName);
    }
}
