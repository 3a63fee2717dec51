/*
 * Flies an airplane model in a straight line along world +Z past its placed position. Init must
 * run first: it caches that position and sets a 6000-unit path flown at 200 units per second.
 * StartFlight places the plane half the path behind that position and shows the model. Update then
 * advances it each frame and fires the sound marker at 35% and the drop marker at 50% of the
 * distance. At the end of the path it hides the model and resets its position.
 */
using UnityEngine;

namespace Controllers.World.Airplanes
{
    public class PassingAirplane : MonoBehaviour
    {
        public GameObject AirplaneModel;
        public AirplaneLightsControllerAdvanced LightsController;

        private GameManager _gameManager;
        private Transform _cachedTransform;

        private Vector3 _initPosition;
        private Vector3 _startFlightPosition;
        private float _flightDistance;
        private float _flightDistancePassed;
        private float _flightSpeed;
        private float _soundPlayDistancePart;
        private float _dropPointDistancePart;
        private bool _soundPlayPointPassed;
        private bool _dropPointPassed;

        public int MaxRewardLevel;
        public bool InFlight { get; private set; }

        private void Awake()
        {
            if (AirplaneModel.activeSelf)
            {
                AirplaneModel.SetActive(false);
            }
        }

        public void Init(GameManager gameManager, bool isNight = true)
        {
            _gameManager = gameManager;
            _cachedTransform = transform;
            _initPosition = _cachedTransform.position;

            // 6000 / 200 gives a 30 s flight. The sound plays after 2100 units (10.5 s), and the
            // drop point is the placed position itself, 3000 units in (15 s).
            _flightDistance = 6000;
            _flightSpeed = 200;
            _soundPlayDistancePart = 0.35f;
            _dropPointDistancePart = 0.5f;
        }

        public void StartFlight(int maxRewardLevel = 0)
        {
            MaxRewardLevel = maxRewardLevel;
            _flightDistancePassed = 0;
            _soundPlayPointPassed = false;
            _dropPointPassed = false;
            _cachedTransform.position = new Vector3(_initPosition.x, _initPosition.y, _initPosition.z - _flightDistance/2);
            _startFlightPosition = _cachedTransform.position;
            AirplaneModel.SetActive(true);
            InFlight = true;
        }

        void Update()
        {
            if (InFlight)
            {
                Vector3 position = _cachedTransform.position;
                // Markers are checked before the move, so each fires on the frame after the
                // distance crosses its fraction. Its flag then keeps it from firing twice in one
                // flight.
                float currentDist = _flightDistancePassed/_flightDistance;

                if (currentDist >= _soundPlayDistancePart && !_soundPlayPointPassed)
                {
                    PlaySound();
                }

                if (currentDist >= _dropPointDistancePart && !_dropPointPassed)
                {
                    MakeDrop();
                }

                if (position.z < _initPosition.z + _flightDistance/2)
                {
                    float moveDist = _flightSpeed*Time.deltaTime;
                    _flightDistancePassed += moveDist;
                    position.z += moveDist;
                    _cachedTransform.position = position;
                } else
                {
                    // Once past the placed z + 3000 the plane is hidden and returned to its placed
                    // position, ready for the next StartFlight.
                    AirplaneModel.SetActive(false);
                    InFlight = false;
                    _cachedTransform.position = _initPosition;                  
                }
            }
        }

        void PlaySound()
        {
            _gameManager.SoundManager.PlayAtmosphereFx("airplane_pass", 0, 1, false);
            _soundPlayPointPassed = true;
        }

        void MakeDrop()
        {
            _dropPointPassed = true;
        }
    }
}
