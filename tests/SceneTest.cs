using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Controllers.Characters.PlayerControllers;
using UI.GameUi.HUD;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Base of the tests: each starts with an empty engine and plays the scene's part by creating its objects.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        /// <summary>
        /// Each test keeps its save and settings in a folder of its own.
        /// </summary>
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());

        protected Controllers.GameManager Game;

        private Application.LogCallback _logHandler;

        protected PlayerViewController Player => Game.DataManager.MainGameLogic.LevelManager.Player;

        protected GameScreenView Screen => (GameScreenView)Game.DisplayManager.CurrentScreen;

        protected SceneTest()
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
            EngineLoop.Reset();
            Controllers.Target.ImTarget.ActiveTargets.Clear();
        }

        public void Dispose()
        {
            Application.logMessageReceived -= _logHandler;
            EngineLoop.Reset();
            if (Directory.Exists(DataPath))
            {
                Directory.Delete(DataPath, true);
            }
        }

        /// <summary>
        /// Starts the game as the host does: the boot scene's one object, the privacy policy accepted before.
        /// </summary>
        protected static Controllers.GameManager StartGame()
        {
            PlayerPrefs.SetString("AcceptedPrivacyPolicy", "1.0");
            return new GameObject("GameManager").AddComponent<Controllers.GameManager>();
        }

        /// <summary>
        /// Starts the game and plays it for the 3 s wait and the scene load, into the local level.
        /// </summary>
        protected static Controllers.GameManager StartGameInLevel()
        {
            var game = StartGame();
            Run(3.5f);
            return game;
        }

        /// <summary>
        /// Starts the game into the level, as the player finds it.
        /// </summary>
        protected void Start() => Game = StartGameInLevel();

        /// <summary>
        /// Presses a button of the game screen or of its vehicle panels, as the player's finger does.
        /// </summary>
        protected void Press(string button) =>
            Click(Screen.GetComponentsInChildren<Transform>(true).First(t => t.name == button).gameObject);

        protected static void Click(Component view, string path) => Click(view.transform.Find(path).gameObject);

        protected static void Click(GameObject button) => button.SendMessage("OnClick");

        /// <summary>
        /// Collects the log's lines until the test ends.
        /// </summary>
        protected List<string> CollectLog()
        {
            var log = new List<string>();
            _logHandler = (message, stack, type) => log.Add(message);
            Application.logMessageReceived += _logHandler;
            return log;
        }

        /// <summary>
        /// Steps the frame loop for the given time at the given frame length.
        /// </summary>
        protected static void Run(float seconds, float frame = 1f / 30f)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += frame)
            {
                EngineLoop.Step(frame);
            }
        }

        /// <summary>
        /// One frame with one finger's touch.
        /// </summary>
        protected static void Touch(float x, float y, TouchPhase phase, int finger = 0)
        {
            Input.SetTouches(new Touch { fingerId = finger, position = new Vector2(x, y), phase = phase });
            EngineLoop.Step(1f / 30f);
        }

        protected static T Add<T>(string name, Component parent = null) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent == null ? null : parent.transform, false);
            return go.AddComponent<T>();
        }

        protected static void AssertNear(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
        }

        /// <summary>
        /// Sets a serialized field as the scene file would.
        /// </summary>
        protected static void SetField(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, value);
        }
    }
}
