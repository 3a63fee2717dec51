/*
 * Starts the player aircraft's takeoff by playing a named clip on this GameObject's Animation
 * component.
 */
using System.Collections;
using Controllers.World.Airplanes;
using UnityEngine;

namespace Controllers.ScriptedScenesControllers.IntroSceneEvents
{
    public class StartTakeoffPlayerPlaneEvent : ScriptedSceneEvent
    {
        private JetAirplaneController _airplaneController;

        public override void StartEvent()
        {
            _airplaneController = GetComponent<JetAirplaneController>();
            StartCoroutine(StartPlaneTakeoff());
        }

        private IEnumerator StartPlaneTakeoff()
        {
            // The Animation component must hold a clip with exactly this name.
            GetComponent<Animation>().Play("AirportIntroPlayerAircraftAnimation");
            yield break;
        }
    }
}
