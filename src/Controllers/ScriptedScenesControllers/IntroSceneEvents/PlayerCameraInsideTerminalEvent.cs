/*
 * Plays the inside-terminal intro shot as a coroutine that turns the child camera on, fades in,
 * shows the skip button, waits, then fades out and waits again. HandOver serves both that ending
 * and SkipEvent: it turns the camera off, disables the skip button and asks the scene controller
 * to start the event with id "PlayerCameraOutsideTerminalEvent", which chains the next shot.
 */
using System.Collections;
using Controllers.ScriptedScenesControllers.CameraControllers;
using UnityEngine;

namespace Controllers.ScriptedScenesControllers.IntroSceneEvents
{
    /// <summary>
    /// Inside-terminal camera shot lasting 9 + 1 = 10 s, skippable from its start. At the end, or at once when
    /// skipped, it hands over to the outside-terminal shot.
    /// </summary>
    public class PlayerCameraInsideTerminalEvent : ScriptedSceneEvent
    {
        /// <summary>
        /// Null until StartEvent runs, so a skip before the start is ignored.
        /// </summary>
        private Coroutine _eventCoroutine;

        public override void StartEvent()
        {
            _scriptedSceneController.CurrentMainEvent = this;
            _eventCoroutine = StartCoroutine(EventCoroutine());
        }

        private IEnumerator EventCoroutine()
        {
            ScriptedCameraController cameraController = GetComponentInChildren<ScriptedCameraController>();
            cameraController.TurnOn();
            cameraController.FadeIn(1f);
            _scriptedSceneController.SkipWidget.EnableSkipButton();
            // The 9 s include the 1 s fade-in, leaving about 8 s at full brightness.
            yield return new WaitForSeconds(9f);
            cameraController.FadeOut(1f);
            yield return new WaitForSeconds(1f);
            HandOver();
            // Raised only on the natural end; SkipEvent hands over without it.
            OnEventFinished?.Invoke();
        }

        public override void SkipEvent()
        {
            if (_eventCoroutine != null)
            {
                StopCoroutine(_eventCoroutine);
                HandOver();
            }
        }

        private void HandOver()
        {
            GetComponentInChildren<ScriptedCameraController>().TurnOff();
            _scriptedSceneController.SkipWidget.DisableSkipButton();
            _scriptedSceneController.StartEventById("PlayerCameraOutsideTerminalEvent");
        }
    }
}
