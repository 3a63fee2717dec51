/*
 * One airplane light, made of a halo object plus a Light component. TurnOn switches it directly,
 * and Update toggles it while blink mode is on, using separate on and off durations.
 */
using UnityEngine;

namespace Controllers.World.Airplanes
{
    public class AirplaneLightController : MonoBehaviour
    {
        public GameObject LightHalo;
        public Light LightSource;

        private bool _currentlyOn;
        private float _remainingStateTime;
        private float _onTime;
        private float _offTime;
        public bool BlinkModeOn { get; private set; }

        /// <summary>
        /// Either part may be unassigned. This does not update _currentlyOn, so the blink cycle
        /// keeps its own record of the state.
        /// </summary>
        public void TurnOn(bool isOn)
        {
            if (LightHalo != null)
            {
                LightHalo.SetActive(isOn);
            }
            if (LightSource != null)
            {
                LightSource.enabled = isOn;
            }
        }

        public void SetBlinkMode(bool isOn, float offTime, float onTime)
        {
            BlinkModeOn = isOn;
            if (isOn)
            {
                _offTime = offTime;
                _onTime = onTime;
            }
        }

        void Update()
        {
            if (BlinkModeOn)
            {
                _remainingStateTime -= Time.deltaTime;
                // _remainingStateTime starts at 0, so the first Update after blink mode is enabled
                // flips the light at once. Since _currentlyOn starts false, that first flip turns
                // the light on for _onTime.
                if (_remainingStateTime <= 0)
                {
                    if (_currentlyOn)
                    {
                        _currentlyOn = false;
                        _remainingStateTime = _offTime;
                        TurnOn(false);
                    } else
                    {
                        _currentlyOn = true;
                        _remainingStateTime = _onTime;
                        TurnOn(true);
                    }
                }
            }
        }
    }
}
