/*
 * Launches the passing airplane on a timer of two full game-time cycles, counting only after Init
 * has run.
 */
using UnityEngine;

namespace Controllers.World.Airplanes
{
    public class PassingAirplaneManager : MonoBehaviour
    {
        public PassingAirplane AirplaneModel;

        private float _updateTimer;
        private float _timeToDrop;

        private GameManager _gameManager;

        private bool _initialized;
        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;
            AirplaneModel.Init(_gameManager, true);
            _timeToDrop = GameTimeController.Instance.GetFullCycleTime()*2;
            _initialized = true;
        }
        
        void Update()
        {
            if (_initialized)
            {
                _updateTimer += Time.deltaTime;
                if (_updateTimer >= _timeToDrop)
                {
                    // This reuses the airplane's last MaxRewardLevel, so a level given to
                    // ActivateAirplane carries over to later timed flights.
                    ActivateAirplane(AirplaneModel.MaxRewardLevel);
                }
            }
        }

        public void ActivateAirplane(int maxRewardLevel = 0)
        {
            // StartFlight restarts from the path's start even if a flight is in progress.
            // Resetting the timer here also delays the next timed launch.
            AirplaneModel.StartFlight(maxRewardLevel);
            _updateTimer = 0;
        }
    }
}
