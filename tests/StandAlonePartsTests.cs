/*
 * Tests parts that run without the game scene: the model-view event link's delivery, the
 * active-target registry and the play-time analytics counter. Two nested stubs, a subscriber and
 * an analytics adapter, write into the shared static Log. Each test that uses the log clears it
 * first, and the assembly disables parallel runs, so the shared list is never mixed between tests.
 */
using System.Collections.Generic;
using Controllers;
using Controllers.GameAnalytics;
using Controllers.MainManagers.ModelViewEvent;
using Controllers.Target;
using Controllers.World.Base;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StandAlonePartsTests : SceneTest
    {
        private static readonly List<string> Log = new List<string>();

        /// <summary>
        /// Logs each message as name, type and body, and can unsubscribe itself while the message
        /// is being delivered.
        /// </summary>
        private class Subscriber : IModelViewSubscriber
        {
            public string Name;
            public ModelViewEventLink UnsubscribeFrom;

            public void OnNewMessage(string type, object body)
            {
                Log.Add(Name + ":" + type + ":" + body);
                UnsubscribeFrom?.Unsubscribe(this);
            }
        }

        [Fact]
        public void ModelViewLinkTellsEachSubscriberOnceEvenWhenOneLeavesDuringTheMessage()
        {
            Log.Clear();
            var link = new ModelViewEventLink();
            var first = new Subscriber { Name = "first" };
            var leaving = new Subscriber { Name = "leaving", UnsubscribeFrom = link };
            var last = new Subscriber { Name = "last" };
            link.Subscribe(first);
            link.Subscribe(leaving);
            link.Subscribe(first);
            link.Subscribe(last);

            // first was subscribed twice but hears each message once, and leaving hears the first
            // message but not the second. The order of subscription is kept, and a missing body
            // logs as nothing.
            link.Publish("on_progress_changed", 5);
            link.Publish("done");
            Assert.Equal(new[] { "first:on_progress_changed:5", "leaving:on_progress_changed:5", "last:on_progress_changed:5", "first:done:", "last:done:" }, Log);
        }

        /// <summary>
        /// Hit target stub that ignores hits and always reports alive.
        /// </summary>
        private class Body : MonoBehaviour, IHitable
        {
            public void Hit(HitMessage message)
            {
            }

            public bool IsAlive() => true;
        }

        [Fact]
        public void ActiveTargetsFollowEnableAndDisableWithoutDoubles()
        {
            ImTarget.ActiveTargets.Clear();
            var go = new GameObject("Deer");
            // Inactive while the components are added, so the target registers only when the
            // object is activated after MainHitableObject is set.
            go.SetActive(false);
            go.AddComponent<Body>();
            var target = go.AddComponent<ImTarget>();
            target.MainHitableObject = go;

            go.SetActive(true);
            Assert.Equal(new[] { target }, ImTarget.ActiveTargets);
            Assert.True(target.IsAlive());
            target.enabled = false;
            Assert.Empty(ImTarget.ActiveTargets);
            // Re-enabling and then activating an already active object must still leave one entry,
            // not two.
            target.enabled = true;
            go.SetActive(true);
            Assert.Equal(new[] { target }, ImTarget.ActiveTargets);
            // Object.Destroy takes effect at the end of a frame, so one step runs before the list
            // is expected to be empty.
            Object.Destroy(go);
            EngineLoop.Step(0.1f);
            Assert.Empty(ImTarget.ActiveTargets);
        }

        private class Analytics : IAnalyticsAdapter
        {
            public void LogEvent(string category, string action, string label, long value) => Log.Add(category + " " + action);

            public void LogScreen(string screenName) => Log.Add(screenName);
        }

        [Fact]
        public void PlayTimeThresholdsAreLoggedOncePerFrameFromTheStoredTotalAndSaved()
        {
            Log.Clear();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetFloat("SecondsPlayed", 25f);
            var controller = Add<TimeAnalyticsController>("TimeAnalytics");
            // Before Initialize nothing is counted, not even the stored 25 s.
            Run(1f);
            Assert.Equal(0f, controller.SecondsPlayed);

            controller.Initialize(new Analytics());
            // Twelve half-second frames add 6 s to the stored 25 s: the total of 31 crosses 30,
            // which is logged once, while the stored total still reads 25.
            Run(6f, 0.5f);
            Assert.Equal(new[] { "GameTime 30 sec" }, Log);
            Assert.Equal(25f, PlayerPrefs.GetFloat("SecondsPlayed"));

            // One frame crossing 60 s and 2 min logs only the first of them.
            EngineLoop.Step(95f);
            // 31 + 95 = 126 passes both 60 and 120, yet the next frame at 126.5 adds no 2 min
            // line; the stored total reads 126.
            EngineLoop.Step(0.5f);
            Assert.Equal(new[] { "GameTime 30 sec", "GameTime 60 sec" }, Log);
            Assert.Equal(126f, PlayerPrefs.GetFloat("SecondsPlayed"), 3);
        }
    }
}
