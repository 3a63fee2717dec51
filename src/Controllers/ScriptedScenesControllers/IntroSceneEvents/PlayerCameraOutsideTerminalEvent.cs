/*
 * Plays the intro shot of the player's camera outside the terminal and then hands off to the
 * takeoff and the camera inside the aircraft. It starts the plane preparation events, fades a
 * child camera in and plays its animation, enables skipping after 3 s, and after 36 s fades out
 * and starts the next events.
 */
using System.Collections;
using Controllers.ScriptedScenesControllers.CameraControllers;
using UnityEngine;

namespace Controllers.ScriptedScenesControllers.IntroSceneEvents
{
    public class PlayerCameraOutsideTerminalEvent : ScriptedSceneEvent
    {
        private Coroutine _eventCoroutine;

        public override void StartEvent()
        {
            // Registering as the main event makes the skip button and the Space key route to this
            // event's SkipEvent.
            _scriptedSceneController.CurrentMainEvent = this;
            _eventCoroutine = StartCoroutine(EventCoroutine());
        }
        
        private IEnumerator EventCoroutine()
        {
            _scriptedSceneController.StartEventById("PreparePlayerPlaneEvent");
            _scriptedSceneController.StartEventById("PreparePlayerDayPlaneEvent");
            ScriptedCameraController cameraController = GetComponentInChildren<ScriptedCameraController>();
            cameraController.TurnOn();
            cameraController.FadeIn(1f);
            GetComponent<Animation>().Play("AirportIntroOutsidePlayerCameraAnimation");
            yield return new WaitForSeconds(3f);
            _scriptedSceneController.SkipWidget.EnableSkipButton();
            // Together with the earlier 3 s wait, the fade-out begins 36 s after the start, and
            // the hand-off follows at 37 s.
            yield return new WaitForSeconds(33f);
            cameraController.FadeOut(1f);
            yield return new WaitForSeconds(1f);
            
            cameraController.TurnOff();
            _scriptedSceneController.SkipWidget.DisableSkipButton();
            _scriptedSceneController.StartEventById("StartTakeoffPlayerPlaneEvent");
            _scriptedSceneController.StartEventById("PlayerCameraInsideAircraftEvent");
            OnEventFinished?.Invoke();
        }

        /// <summary>
        /// Does the same hand-off as the end of the coroutine, but with no fade and without raising
        /// OnEventFinished.
        /// </summary>
        public override void SkipEvent()
        {
            if (_eventCoroutine != null)
            {
                StopCoroutine(_eventCoroutine);
                ScriptedCameraController cameraController = GetComponentInChildren<ScriptedCameraController>();
                cameraController.TurnOff();
                _scriptedSceneController.SkipWidget.DisableSkipButton();
                _scriptedSceneController.StartEventById("StartTakeoffPlayerPlaneEvent");
                _scriptedSceneController.StartEventById("PlayerCameraInsideAircraftEvent");
            }
        }
    }
}
