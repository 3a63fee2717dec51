/*
 * Exercises the sound manager against its pooled sources. Each test builds an AudioSourcesManager
 * and a SoundManager, initializes the manager, and plays or stops sounds. It then steps the frame
 * loop to watch the fades and to check which pooled sources are busy and with what name. Names the
 * game does not list are added to the shared sound table for one test and removed again in
 * Dispose. The last test reads the mixer's exposed volume to check the volume-to-decibel mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Controllers;
using Controllers.AudioControllers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SoundTests : SceneTest, IDisposable
    {
        private readonly List<string> _listed = new List<string>();

        private static SoundManager NewSoundManager()
        {
            // The source pools are created before the manager is initialized.
            Add<AudioSourcesManager>("AudioSources");
            var sounds = Add<SoundManager>("Sounds");
            sounds.Initialize();
            return sounds;
        }

        private static float Volume(Component source) => source.GetComponent<AudioSource>().volume;

        /// <summary>
        /// Extra names go into the game's own table, which SoundManager reads for a name it has not loaded; they
        /// leave it when the test ends.
        /// </summary>
        private string Listed(string name)
        {
            AssetResourcesManager.Sounds[name] = "Sounds/" + name;
            _listed.Add(name);
            return name;
        }

        /// <summary>
        /// SoundTests lists IDisposable again, so the interface maps to this method rather than the
        /// base one; it removes the added names, then runs the base cleanup.
        /// </summary>
        public new void Dispose()
        {
            _listed.ForEach(name => AssetResourcesManager.Sounds.Remove(name));
            base.Dispose();
        }

        [Fact]
        public void MusicFadesInAndPlayingItAgainFadesTheSameSource()
        {
            var sounds = NewSoundManager();
            var music = sounds.AudioSources.MusicSources;
            // A 1 s fade toward 0.8: halfway it should be about 0.4, and after 1.1 s it has
            // settled at 0.8.
            sounds.PlayMusic("airplane_pass", 1f, 0.8f);
            Assert.True(music[0].IsBusy);
            Assert.Equal("airplane_pass", music[0].SoundName);
            Run(0.5f);
            Assert.InRange(Volume(music[0]), 0.35f, 0.45f);
            Run(0.6f);
            Assert.Equal(0.8f, Volume(music[0]), 3);

            // Playing the same name again retargets the busy source to 0.2 over 0.5 s instead of
            // taking the second music source.
            sounds.PlayMusic("airplane_pass", 0.5f, 0.2f);
            Run(0.6f);
            Assert.Equal(0.2f, Volume(music[0]), 3);
            Assert.False(music[1].IsBusy);
        }

        [Fact]
        public void ForcedFxTakesAnotherSourceAndAFullPoolDropsTheRequest()
        {
            var sounds = NewSoundManager();
            var fx = sounds.AudioSources.GameFxSources;
            // Forced plays of the same looped sound each take a new source, so two requests fill
            // the first two sources and the third stays free.
            sounds.PlayGameFxForced("airplane_pass", looped: true);
            sounds.PlayGameFxForced("airplane_pass", looped: true);
            Assert.All(fx.Take(2), s => Assert.True(s.IsBusy && s.SoundName == "airplane_pass"));
            Assert.False(fx[2].IsBusy);

            var atmosphere = sounds.AudioSources.AtmosphereSources;
            // The name check shows exactly three atmosphere sources, so the fourth name, sea, is
            // dropped without replacing any playing sound.
            foreach (var name in new[] { "wind", "rain", "birds", "sea" })
            {
                sounds.PlayAtmoshere(Listed(name));
            }
            Assert.Equal(new[] { "wind", "rain", "birds" }, atmosphere.Select(s => s.SoundName));
            Assert.All(atmosphere, s => Assert.True(s.IsBusy));
        }

        [Fact]
        public void StoppedMusicFadesOutAndThenFreesItsSource()
        {
            var sounds = NewSoundManager();
            var music = sounds.AudioSources.MusicSources;
            sounds.PlayMusic("airplane_pass");
            // Stopping over 1 s halves the full volume by 0.5 s while the source stays busy; once
            // the fade ends the source is freed and its name cleared.
            sounds.StopMusic("airplane_pass", 1f);
            Run(0.5f);
            Assert.True(music[0].IsBusy);
            Assert.InRange(Volume(music[0]), 0.45f, 0.55f);
            Run(0.6f);
            Assert.False(music[0].IsBusy);
            Assert.Null(music[0].SoundName);

            sounds.PlayMusic("airplane_pass");
            sounds.PlayMusic(Listed("theme"));
            // With both music sources playing, a 0.5 s stop keeps them busy until the fade
            // finishes.
            sounds.StopAllMusic(0.5f);
            Assert.All(music, s => Assert.True(s.IsBusy));
            Run(0.6f);
            Assert.All(music, s => Assert.False(s.IsBusy || s.SoundName != null));
        }

        [Fact]
        public void WorldObjectSoundPlaysOnTheCallersSourceAtFullVolume()
        {
            var sounds = NewSoundManager();
            var radio = Add<AudioSource>("Radio");
            radio.volume = 0.3f;
            // The sound goes on the caller's own source, looped, with the clip loaded from
            // Resources and the volume reset from 0.3 to 1.
            sounds.PlayWorldObjectSound("airplane_pass", radio, true);
            Assert.True(radio.isPlaying && radio.loop);
            Assert.Same(Resources.Load<AudioClip>("Sounds/airplane_pass"), radio.clip);
            Assert.Equal(1f, radio.volume);
        }

        [Fact]
        public void NothingPlaysBeforeInitializeOrForAnEmptyName()
        {
            var sources = Add<AudioSourcesManager>("AudioSources");
            var sounds = Add<SoundManager>("Sounds");
            // Before Initialize these calls are ignored and the static Instance is not this
            // manager; after it, an empty or null name plays nothing on any source.
            sounds.PlayMusic("airplane_pass");
            sounds.PlayUiSound("airplane_pass", looped: true);
            Assert.NotSame(sounds, SoundManager.Instance);

            sounds.Initialize();
            sounds.PlayMusic("");
            sounds.PlayAtmoshere(null);
            Assert.All(sources.GetComponentsInChildren<SoundSourceController>(), s => Assert.False(s.IsBusy));
        }

        private static float Decibels(SoundManager sounds, string group)
        {
            // Reads the exposed SoundVolume parameter from the mixer of the first group whose name
            // matches.
            sounds.AudioSources.Mixer.FindMatchingGroups(group)[0].audioMixer.GetFloat("SoundVolume", out float value);
            return value;
        }

        [Fact]
        public void CommonVolumesMapLinearlyToDecibels()
        {
            var sounds = NewSoundManager();
            // Volumes map as 80·v − 80 dB: 1 → 0, 0.5 → −40, 0 → −80. The fx volume is 1 − v, so
            // its level is −80 minus the music level, for example −80 − (−40) = −40 at 0.5.
            foreach (var (volume, decibels) in new[] { (1f, 0f), (0.5f, -40f), (0f, -80f) })
            {
                sounds.SetCommonMusicVolume(volume);
                sounds.SetCommonFxVolume(1f - volume);
                Assert.Equal(decibels, Decibels(sounds, "Music"), 3);
                Assert.Equal(-80f - decibels, Decibels(sounds, "Sounds"), 3);
            }
        }
    }
}
