/*
 * Counts total play time across sessions and logs a one-off GameTime analytics event each time the
 * running total first passes a milestone, from 30 s up to 3 hours. Initialize restores the saved
 * total and must be called before Update does anything. The total is written to PlayerPrefs about
 * every 10 seconds of frame time.
 */
using UnityEngine;
using Controllers.GameAnalytics;

namespace Controllers
{
    public class TimeAnalyticsController : MonoBehaviour
    {
        public float SecondsPlayed = 0.0f;

        private IAnalyticsAdapter _analytics;
        private bool _initialized = false;
        private float _timeToSave = 10.0f;

        public void Initialize(IAnalyticsAdapter analytics)
        {
            _analytics = analytics;
            if (PlayerPrefs.HasKey("SecondsPlayed"))
            {
                // Milestones the saved total has already passed are not logged again in later
                // sessions.
                SecondsPlayed = PlayerPrefs.GetFloat("SecondsPlayed");
            }

            _initialized = true;
        }
        
        private void Update()
        {
            if (!_initialized)
            {
                return;
            }

            float previousTime = SecondsPlayed;
            SecondsPlayed += Time.deltaTime;

            // A milestone fires only on the frame that crosses it. For example, a total going from
            // 29.99 to 30.01 logs "30 sec". Because of the else-if chain, at most one milestone is
            // logged per frame.
            if (previousTime < 30 && SecondsPlayed >= 30)
            {
                _analytics.LogEvent("GameTime", "30 sec", "30 sec", 1);
            }
            else if (previousTime < 60 && SecondsPlayed >= 60)
            {
                _analytics.LogEvent("GameTime", "60 sec", "60 sec", 1);
            }
            else if (previousTime < 2*60 && SecondsPlayed >= 2*60)
            {
                _analytics.LogEvent("GameTime", "2 min", "2 min", 1);
            }
            else if (previousTime < 3*60 && SecondsPlayed >= 3*60)
            {
                _analytics.LogEvent("GameTime", "3 min", "3 min", 1);
            }
            else if (previousTime < 5*60 && SecondsPlayed >= 5*60)
            {
                _analytics.LogEvent("GameTime", "5 min", "5 min", 1);
            }
            else if (previousTime < 7*60 && SecondsPlayed >= 7*60)
            {
                _analytics.LogEvent("GameTime", "7 min", "7 min", 1);
            }
            else if (previousTime < 10*60 && SecondsPlayed >= 10*60)
            {
                _analytics.LogEvent("GameTime", "10 min", "10 min", 1);
            }
            else if (previousTime < 15*60 && SecondsPlayed >= 15*60)
            {
                _analytics.LogEvent("GameTime", "15 min", "15 min", 1);
            }
            else if (previousTime < 20*60 && SecondsPlayed >= 20*60)
            {
                _analytics.LogEvent("GameTime", "20 min", "20 min", 1);
            }
            else if (previousTime < 60*60 && SecondsPlayed >= 60*60)
            {
                _analytics.LogEvent("GameTime", "60 min", "60 min", 1);
            }
            else if (previousTime < 2*60*60 && SecondsPlayed >= 2*60*60)
            {
                _analytics.LogEvent("GameTime", "2 hours", "2 hours", 1);
            }
            else if (previousTime < 3*60*60 && SecondsPlayed >= 3*60*60)
            {
                _analytics.LogEvent("GameTime", "3 hours", "3 hours", 1);
            }
            
            _timeToSave -= Time.deltaTime;
            // Saves once the countdown goes below zero, then restarts it. At 60 fps that is about
            // every 600 frames.
            if (_timeToSave < 0)
            {
                PlayerPrefs.SetFloat("SecondsPlayed", SecondsPlayed);
                PlayerPrefs.Save();
                _timeToSave = 10.0f;
            }
        }
    }
}
