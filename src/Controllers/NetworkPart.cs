using Controllers.GameAnalytics;

namespace Controllers
{
    /// <summary>
    /// The outside services the game reports to.
    /// </summary>
    public class NetworkPart
    {
        public IAnalyticsAdapter Analytics { get; } = new DebugLogAnalyticsAdapter();
    }
}
