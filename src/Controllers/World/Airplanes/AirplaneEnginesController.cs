/*
 * Drives an airplane's engine sound and visuals from one pitch value, _currentPitch. Two
 * coroutines write it: StartEngines ramps the engines up from silence, and ChangeRpm moves the
 * pitch toward a power-derived target. Update then spins both propeller objects and stretches both
 * exhaust objects in step with that pitch. Initialize mutes both audio sources before anything
 * plays. The two coroutines are tracked separately, so starting one does not stop the other.
 */
using UnityEngine;
using System.Collections;

namespace Controllers.World.Airplanes
{
    public class AirplaneEnginesController : MonoBehaviour
    {
        public AudioSource EnginesSound;
        public AudioSource EnginesSoundLowFreq;

        public Transform RightEngineRotationObject;
        public Transform LeftEngineRotationObject;
        public Transform RightEngineExhaustObject;
        public Transform LeftEngineExhaustObject;

        private const float LowestPitch = 0.7f;
        private const float HighestPitch = 3f;
        private float _currentPitch;
        private const float LowestExhScale = 0.1f;
        private const float HighestExhScale = 0.5f;
        private float _currentExhScale = LowestExhScale;

        private Coroutine _changeRpmCoroutine;
        private Coroutine _startStopCoroutine;

        public void Initialize()
        {
            EnginesSound.volume = 0;
            EnginesSound.pitch = _currentPitch;

            EnginesSoundLowFreq.volume = 0;
        }

        public void SetRpmByPower(float power, float timeToChange)
        {
            if (_changeRpmCoroutine != null)
            {
                StopCoroutine(_changeRpmCoroutine);
            }
            _changeRpmCoroutine = StartCoroutine(ChangeRpm(power, timeToChange));
        }

        IEnumerator ChangeRpm(float power, float timeToChange)
        {
            float remainingTime = timeToChange;
            float currentPitch = _currentPitch;
            // Power from 0 to 1 maps onto the pitch range; e.g. power 0.5 gives 0.7 + 0.5 × 2.3 =
            // 1.85.
            float targetPitch = Mathf.Lerp(LowestPitch, HighestPitch, power);

            while (remainingTime > 0)
            {
                // The ratio runs from 1 down toward 0, so the pitch starts at its value when the
                // coroutine began and approaches the target. A timeToChange of 0 or less skips the
                // loop entirely.
                _currentPitch = Mathf.Lerp(targetPitch, currentPitch, remainingTime/timeToChange);
                EnginesSound.pitch = _currentPitch;

                EnginesSoundLowFreq.volume = Mathf.Lerp(0.5f, 1f, power);

                remainingTime -= Time.deltaTime;

                yield return new WaitForEndOfFrame();
            }
        }

        void Update()
        {
            if (_currentPitch > 0.01f)
            {
                Vector3 curRot = RightEngineRotationObject.localEulerAngles;
                // Spin speed is pitch × 500 degrees per second; at pitch 1.85 and 60 fps that is
                // about 15.4 degrees a frame.
                curRot.z += _currentPitch*Time.deltaTime*500;
                if (curRot.z > 360)
                {
                    curRot.z %= 360; 
                }
                
                RightEngineRotationObject.localEulerAngles = curRot;
                LeftEngineRotationObject.localEulerAngles = curRot;

                // Exhaust length follows pitch as a fraction of HighestPitch: 1.85 / 3 ≈ 0.62
                // gives 0.1 + 0.4 × 0.62 ≈ 0.35.
                _currentExhScale = Mathf.Lerp(LowestExhScale, HighestExhScale, _currentPitch/HighestPitch);

                Vector3 curExScale = RightEngineExhaustObject.localScale;
                curExScale.z = _currentExhScale;

                RightEngineExhaustObject.localScale = curExScale;
                LeftEngineExhaustObject.localScale = curExScale;
            }
        }

        public void StartEngines()
        {
            if (_startStopCoroutine != null)
            {
                StopCoroutine(_startStopCoroutine);
                _startStopCoroutine = null;
            }

            _startStopCoroutine = StartCoroutine(StartEngines(2));
        }

        IEnumerator StartEngines(float startTime)
        {
            float finalPitch = 0;
            float currentPitch = LowestPitch;
            float remainingTime = startTime;

            while (remainingTime > 0)
            {
                var time = remainingTime/startTime;

                // time falls from 1 toward 0, so the pitch rises from 0 to LowestPitch over the
                // start time. The two volumes below rise from 0 to 0.1 and from 0 to 0.5.
                _currentPitch = Mathf.Lerp(currentPitch, finalPitch, time);
                EnginesSound.pitch = _currentPitch;
                
                EnginesSound.volume = Mathf.Lerp(1,0,time)*LowestExhScale;
                EnginesSoundLowFreq.volume = Mathf.Lerp(0.5f,0,time);

                remainingTime -= Time.deltaTime;

                yield return new WaitForEndOfFrame();
            }
        }
    }
}
