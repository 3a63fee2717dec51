/*
 * Puts the player's plane into its starting state: gear down instantly and all lights switched
 * off. The coroutine never waits, so all of its work runs inside StartEvent.
 */
using System.Collections;
using Controllers.World.Airplanes;

namespace Controllers.ScriptedScenesControllers.IntroSceneEvents
{
    public class PlayerPlaneInitializeSceneEvent : ScriptedSceneEvent
    {
        private JetAirplaneController _airplaneController;

        public override void StartEvent()
        {
            // The JetAirplaneController must be on the same GameObject as this event.
            _airplaneController = GetComponent<JetAirplaneController>();
            StartCoroutine(InitializePlane());
        }

        private IEnumerator InitializePlane()
        {
            _airplaneController.ChassisInstantDown();
            _airplaneController.LightController.TurnOnAllLights(false);
            yield break;
        }
    }
}
