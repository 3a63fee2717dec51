/*
 * Scripts the player's plane before departure as a timed coroutine. At 0 s the right door opens,
 * lights come on and engines start. At 9 s SetRpmByPower(0.7, 3.0) runs, at 14 s the door closes,
 * and at 16 s SetRpmByPower(0.8, 1.0) runs.
 */
using System.Collections;
using Controllers.World.Airplanes;
using UnityEngine;

namespace Controllers.ScriptedScenesControllers.IntroSceneEvents
{
    public class PreparePlayerPlaneEvent : ScriptedSceneEvent
    {
        private JetAirplaneController _airplaneController;

        public override void StartEvent()
        {
            _airplaneController = GetComponent<JetAirplaneController>();
            StartCoroutine(PreparePlane());
        }

        private IEnumerator PreparePlane()
        {
            _airplaneController.RightDoorController.Open(0.001f);
            _airplaneController.LightController.TurnOnAllLights(true);
            _airplaneController.EnginesController.StartEngines();
            // These two waits run back to back, so the next RPM change comes 9 s after the engines
            // start.
            yield return new WaitForSeconds(1);
            yield return new WaitForSeconds(8);
            _airplaneController.EnginesController.SetRpmByPower(0.7f, 3.0f);
            yield return new WaitForSeconds(5);
            _airplaneController.CloseRightDoor();
            yield return new WaitForSeconds(2);
            _airplaneController.EnginesController.SetRpmByPower(0.8f, 1.0f);
        }
    }
}
