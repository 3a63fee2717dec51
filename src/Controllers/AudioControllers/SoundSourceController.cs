using System.Collections;
using UnityEngine;

namespace Controllers.AudioControllers
{
    /// <summary>
    /// One pooled source: plays a named clip on the AudioSource of its object and fades its volume.
    /// </summary>
    public class SoundSourceController : MonoBehaviour
    {
        private AudioSource _audioSource;

        private Coroutine _fade;

        /// <summary>
        /// True from PlaySound until stopped, or until the AudioSource ends a clip that is not looped.
        /// </summary>
        public bool IsBusy => _audioSource.isPlaying;

        /// <summary>
        /// The name it plays; a source that has stopped, or whose clip has ended, holds none.
        /// </summary>
        public string SoundName => IsBusy ? _soundName : null;

        private string _soundName;

        private void Awake()
        {
            _audioSource = GetComponent<AudioSource>();
        }

        public void PlaySound(AudioClip clip, string soundName, float volume, bool looped, float fadeIn)
        {
            _soundName = soundName;
            _audioSource.clip = clip;
            _audioSource.loop = looped;
            _audioSource.volume = 0.0f;
            _audioSource.Play();
            FadeSound(fadeIn, volume, false);
        }

        /// <summary>
        /// Replaces any running fade; time &lt;= 0 applies at once. With stopAfterFade the source is
        /// stopped and freed at the end.
        /// </summary>
        public void FadeSound(float time, float targetVolume, bool stopAfterFade)
        {
            if (_fade != null)
            {
                StopCoroutine(_fade);
            }
            _fade = StartCoroutine(Fade(time, targetVolume, stopAfterFade));
        }

        public void SetSoundVolume(float volume)
        {
            _audioSource.volume = volume;
        }

        private IEnumerator Fade(float time, float targetVolume, bool stopAfterFade)
        {
            float startVolume = _audioSource.volume;
            for (float passed = 0.0f; passed < time; passed += Time.deltaTime)
            {
                _audioSource.volume = Mathf.Lerp(startVolume, targetVolume, passed / time);
                yield return null;
            }

            _audioSource.volume = targetVolume;
            if (stopAfterFade)
            {
                _audioSource.Stop();
            }
        }
    }
}
