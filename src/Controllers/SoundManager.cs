/*
 * Plays named audio clips through pools of SoundSourceController objects held by
 * AudioSourcesManager, one pool each for atmosphere, game effects, music, atmosphere effects and
 * UI. Initialize loads the clips listed in AssetResourcesManager.Sounds and finds the sources
 * manager. Every play call passes through IsCanPlay, which also loads a clip that was not cached
 * yet. PlaySound then reuses the source already holding that name, or else takes the first idle
 * source. Stop calls fade the first source holding the name down to zero.
 */
using System.Collections.Generic;
using Controllers.AudioControllers;
using UnityEngine;

namespace Controllers
{
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance { get; private set; }

        public AudioSourcesManager AudioSources;

        private bool _isInitialized = false;

        private Dictionary<string, AudioClip> _sounds = new Dictionary<string, AudioClip>();

        private const float _minVolume = -100.0f;

        public void Initialize()
        {
            foreach (var soundPair in AssetResourcesManager.Sounds)
            {
                _sounds[soundPair.Key] = Resources.Load<AudioClip>(soundPair.Value);
            }

            AudioSources = FindObjectOfType<AudioSourcesManager>();
            Instance = this;
            // Until this flag is set, IsCanPlay rejects every play request.
            _isInitialized = true;
        }
        
        public void SetCommonMusicVolume(float volume)
        {
            // Maps a 0..1 slider to the mixer's decibel parameter: 1 gives 0 dB, 0.5 gives -40 dB
            // and 0 gives -80 dB.
            AudioSources.Mixer.FindMatchingGroups("Music")[0].audioMixer.SetFloat("SoundVolume", (volume - 1) * 80.0f);
        }

        public void SetCommonFxVolume(float volume)
        {
            AudioSources.Mixer.FindMatchingGroups("Sounds")[0].audioMixer.SetFloat("SoundVolume", (volume - 1) * 80.0f);
        }

        public void PlayAtmoshere(string soundName, float fadeIn = 0.0f, float volume = 1.0f, bool looped = true)
        {
            if (IsCanPlay(soundName))
            {
                PlaySound(AudioSources.AtmosphereSources, soundName, fadeIn, volume, looped);
            }
        }
        
        public void SetAtmosphereVolume(string soundName, float volume = 1.0f)
        {
            SetSoundVolume(AudioSources.AtmosphereSources, soundName, volume);
        }

        public void StopAtmosphere(string soundName, float fadeOut = 0.0f)
        {
            StopSound(AudioSources.AtmosphereSources, soundName, fadeOut);
        }

        /// <summary>
        /// The forced flag skips the reuse check, so a second copy of the same sound can start on
        /// another idle source.
        /// </summary>
        public void PlayGameFxForced(string soundName, float fadeIn = 0.0f, float volume = 1.0f, bool looped = false)
        {
            if (IsCanPlay(soundName))
            {
                PlaySound(AudioSources.GameFxSources, soundName, fadeIn, volume, looped, true);
            }
        }

        public void PlayGameFx(string soundName, float fadeIn = 0.0f, float volume = 1.0f, bool looped = false)
        {
            if (IsCanPlay(soundName))
            {
                PlaySound(AudioSources.GameFxSources, soundName, fadeIn, volume, looped);
            }
        }

        public void StopGameFx(string soundName, float fadeOut = 0.0f)
        {
            StopSound(AudioSources.GameFxSources, soundName, fadeOut);
        }

        public void PlayMusic(string soundName, float fadeIn = 0.0f, float volume = 1.0f, bool looped = true)
        {
            if (IsCanPlay(soundName))
            {
                PlaySound(AudioSources.MusicSources, soundName, fadeIn, volume, looped);
            }
        }

        public void StopMusic(string soundName, float fadeOut = 0.0f)
        {
            StopSound(AudioSources.MusicSources, soundName, fadeOut);
        }

        public void StopAllMusic(float fadeOut = 0.0f)
        {
            StopAllSounds(AudioSources.MusicSources, fadeOut);
        }

        public void PlayAtmosphereFx(string soundName, float fadeIn = 0.0f, float volume = 1.0f, bool looped = false)
        {
            if (IsCanPlay(soundName))
            {
                PlaySound(AudioSources.AtmosphereFxSources, soundName, fadeIn, volume, looped);
            }
        }

        public void StopAtmosphereFx(string soundName, float fadeOut = 0.0f)
        {
            StopSound(AudioSources.AtmosphereFxSources, soundName, fadeOut);
        }

        public void PlayUiSound(string soundName, float fadeIn = 0.0f, float volume = 1.0f, bool looped = false)
        {
            if (IsCanPlay(soundName))
            {
                PlaySound(AudioSources.UiSoundSources, soundName, fadeIn, volume, looped);
            }
        }

        public void StopUiSound(string soundName, float fadeOut = 0.0f)
        {
            StopSound(AudioSources.UiSoundSources, soundName, fadeOut);
        }

        /// <summary>
        /// Plays on a caller-owned AudioSource instead of a pooled one, at full volume and with no
        /// fading.
        /// </summary>
        public void PlayWorldObjectSound(string soundName, AudioSource audioSource, bool looped = false)
        {
            if (IsCanPlay(soundName))
            {
                audioSource.clip = _sounds[soundName];
                audioSource.loop = looped;
                audioSource.volume = 1.0f;
                audioSource.Play();
            }
        }
        
        public void StopPlayWorldObjectSound(AudioSource audioSource)
        {
            audioSource.Stop();
        }

        /// <summary>
        /// Returns false for a null or empty name, or before Initialize. An uncached name is loaded
        /// on demand, so later _sounds lookups find a key.
        /// </summary>
        private bool IsCanPlay(string soundName)
        {
            if (!_isInitialized || string.IsNullOrEmpty(soundName))
            {
                return false;
            }
            
            if (!_sounds.ContainsKey(soundName))
            {
                _sounds[soundName] = Resources.Load<AudioClip>(AssetResourcesManager.Sounds[soundName]);
            }

            return true;
        }

        private void SetSoundVolume(List<SoundSourceController> sourcesToPlay, string soundName, float volume = 1.0f)
        {
            foreach (var soundSource in sourcesToPlay)
            {
                // Only the first busy source holding this name is changed.
                if (soundSource.IsBusy &&  soundSource.SoundName == soundName)
                {
                    soundSource.SetSoundVolume(volume);
                    return;
                }
            }
        }

        private void PlaySound(List<SoundSourceController> sourcesToPlay, string soundName, float fadeIn = 0.0f,
            float volume = 1.0f, bool looped = true, bool forced = false)
        {
            if (!forced)
            {
                // A source already carrying this name is faded to the new volume instead of being
                // restarted. That check uses the name only, not IsBusy.
                foreach (var soundSource in sourcesToPlay)
                {
                    if (soundSource.SoundName == soundName)
                    {
                        soundSource.FadeSound(fadeIn, volume, false);
                        return;
                    }
                }
            }

            // If every source in the pool is busy, nothing plays and no message is logged.
            foreach (var soundSource in sourcesToPlay)
            {
                if (!soundSource.IsBusy)
                {
                    soundSource.PlaySound(_sounds[soundName], soundName, volume, looped, fadeIn);
                    return;
                }
            }
        }
        
        private void StopSound(List<SoundSourceController> sourcesToPlay, string soundName, float fadeOut = 0.0f)
        {
            foreach (var soundSource in sourcesToPlay)
            {
                if (soundSource.SoundName == soundName)
                {
                    soundSource.FadeSound(fadeOut, 0.0f, true);
                    return;
                }
            }
            
            // Reached only when no source in the pool holds this name.
            Debug.LogWarning("Sound " + soundName + " is not active! Cant stop it.");
        }
        
        private void StopAllSounds(List<SoundSourceController> sourcesToPlay, float fadeOut = 0.0f)
        {
            foreach (var soundSource in sourcesToPlay)
            {
                if (soundSource.IsBusy)
                {
                    soundSource.FadeSound(fadeOut, 0.0f, true);
                }
            }
        }
    }
}
