/*
 * Groups an airplane's nine lights so they can be switched together; Initialize turns them all
 * off.
 */
using UnityEngine;

namespace Controllers.World.Airplanes
{
    public class AirplaneLightsControllerAdvanced : MonoBehaviour
    {
        public AirplaneLightController NavigationRight;
        public AirplaneLightController NavigationLeft;

        public AirplaneLightController LandingRight;
        public AirplaneLightController LandingLeft;
        public AirplaneLightController LandingCenter;
        
        public AirplaneLightController NavigationRightBlinker;
        public AirplaneLightController NavigationLeftBlinker;
        public AirplaneLightController BeaconTopBlinker;
        public AirplaneLightController BeaconBottomBlinker;

        public void Initialize()
        {
            TurnOnAllLights(false);
        }

        public void TurnOnAllLights(bool isOn)
        {
            NavigationRight.TurnOn(isOn);
            NavigationLeft.TurnOn(isOn);

            LandingRight.TurnOn(isOn);
            LandingLeft.TurnOn(isOn);
            LandingCenter.TurnOn(isOn);

            NavigationRightBlinker.TurnOn(isOn);
            // Turning on gives each blinker a short flash of 0.1 or 0.12 s after a longer dark
            // period. Turning off also stops blinking right after TurnOn(false), so the blinkers
            // stay dark.
            NavigationRightBlinker.SetBlinkMode(isOn, 1f, 0.1f);

            NavigationLeftBlinker.TurnOn(isOn);
            NavigationLeftBlinker.SetBlinkMode(isOn, 1f, 0.1f);

            BeaconTopBlinker.TurnOn(isOn);
            BeaconTopBlinker.SetBlinkMode(isOn, 1.5f, 0.12f);

            // The bottom beacon's 1.6 s off time against the top's 1.5 s gives cycles of 1.72 s
            // and 1.62 s, so the two beacons drift in and out of step.
            BeaconBottomBlinker.TurnOn(isOn);
            BeaconBottomBlinker.SetBlinkMode(isOn, 1.6f, 0.12f);
        }
    }
}
