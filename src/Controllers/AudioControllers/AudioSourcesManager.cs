using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace Controllers.AudioControllers
{
    /// <summary>
    /// The main mixer and the pooled sources of each channel, built as children in Awake.
    /// </summary>
    public class AudioSourcesManager : MonoBehaviour
    {
        public AudioMixer Mixer;

        public List<SoundSourceController> MusicSources;

        public List<SoundSourceController> AtmosphereSources;

        public List<SoundSourceController> GameFxSources;

        public List<SoundSourceController> AtmosphereFxSources;

        public List<SoundSourceController> UiSoundSources;

        private void Awake()
        {
            Mixer = Resources.Load<AudioMixer>("Sounds/MainMixer");
            MusicSources = CreateSources("Music", 2);
            AtmosphereSources = CreateSources("Sounds", 3);
            GameFxSources = CreateSources("Sounds", 6);
            AtmosphereFxSources = CreateSources("Sounds", 3);
            UiSoundSources = CreateSources("Sounds", 2);
        }

        /// <summary>
        /// Child objects, each with an idle AudioSource routed to the named mixer group and its controller.
        /// </summary>
        private List<SoundSourceController> CreateSources(string mixerGroup, int count)
        {
            var sources = new List<SoundSourceController>();
            for (int i = 0; i < count; i++)
            {
                GameObject go = AssetResourcesManager.CreateEmptyGameObject(mixerGroup + "Source", transform);
                var audioSource = go.AddComponent<AudioSource>();
                audioSource.playOnAwake = false;
                audioSource.outputAudioMixerGroup = Mixer.FindMatchingGroups(mixerGroup)[0];
                sources.Add(go.AddComponent<SoundSourceController>());
            }
            return sources;
        }
    }
}
