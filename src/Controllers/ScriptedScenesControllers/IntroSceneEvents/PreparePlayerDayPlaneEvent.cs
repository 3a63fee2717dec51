/*
 * Gives the player's plane a daytime start: lights on, engines started, and after 3 seconds an RPM
 * change through SetRpmByPower(0.5, 1.0).
 */
using System.Collections;
using Controllers.World.Airplanes;
using UnityEngine;

namespace Controllers.ScriptedScenesControllers.IntroSceneEvents
{
    public class PreparePlayerDayPlaneEvent : ScriptedSceneEvent
    {
        private JetAirplaneController _airplaneController;

        public override void StartEvent()
        {
            // The JetAirplaneController is looked up on this GameObject each time the event
            // starts.
            _airplaneController = GetComponent<JetAirplaneController>();
            StartCoroutine(PreparePlane());
        }

        private IEnumerator PreparePlane()
        {
            _airplaneController.LightController.TurnOnAllLights(true);
            _airplaneController.EnginesController.StartEngines();
            yield return new WaitForSeconds(3);
            _airplaneController.EnginesController.SetRpmByPower(0.5f, 1.0f);
        }
    }
}
