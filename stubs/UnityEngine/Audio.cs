// Stand-in for Unity's audio: plain state, no sound output.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        private float _volume = 1f;
        private bool _playing;
        private float _startTime;

        public AudioClip clip { get; set; }
        public float volume { get => _volume; set => _volume = Math.Clamp(value, 0f, 1f); }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        // A clip that is not looped plays for its length; a blank placeholder clip is silent and ends at once.
        public bool isPlaying => _playing && clip != null && (loop || Time.time - _startTime < clip.length);

        public void Play()
        {
            _playing = true;
            _startTime = Time.time;
        }

        public void Stop()
        {
            _playing = false;
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// Each group name is answered with one group of that name, made on first request and kept; the group's
    /// mixer is a sub-mixer of the same name, so every group keeps its own parameters.
    /// </summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, AudioMixerGroup> _groups = new Dictionary<string, AudioMixerGroup>();
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            string key = subPath ?? string.Empty;
            if (!_groups.TryGetValue(key, out AudioMixerGroup group))
            {
                group = new AudioMixerGroup { name = key, audioMixer = new AudioMixer { name = key } };
                _groups[key] = group;
            }
            return new[] { group };
        }

        public bool SetFloat(string name, float value)
        {
            _floats[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return _floats.TryGetValue(name, out value);
        }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; internal set; }
    }
}
