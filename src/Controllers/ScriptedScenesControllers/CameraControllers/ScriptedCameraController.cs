using System.Collections;
using UnityEngine;

namespace Controllers.ScriptedScenesControllers.CameraControllers
{
    /// <summary>
    /// A camera of a scripted scene: turned on and off, and faded in from black and out to black over a time.
    /// </summary>
    public class ScriptedCameraController : MonoBehaviour
    {
        /// <summary>
        /// 0 is black, 1 the full picture.
        /// </summary>
        public float Brightness { get; private set; }

        private Coroutine _fade;

        public void TurnOn()
        {
            GetComponent<Camera>().enabled = true;
        }

        public void TurnOff()
        {
            GetComponent<Camera>().enabled = false;
        }

        public void FadeIn(float seconds)
        {
            Fade(1f, seconds);
        }

        public void FadeOut(float seconds)
        {
            Fade(0f, seconds);
        }

        private void Fade(float target, float seconds)
        {
            if (_fade != null)
            {
                StopCoroutine(_fade);
            }
            _fade = StartCoroutine(FadeCoroutine(Brightness, target, seconds));
        }

        private IEnumerator FadeCoroutine(float from, float target, float seconds)
        {
            for (float passed = 0f; passed < seconds; passed += Time.deltaTime)
            {
                Brightness = Mathf.Lerp(from, target, passed / seconds);
                yield return null;
            }
            Brightness = target;
        }
    }
}
