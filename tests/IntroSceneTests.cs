/*
 * Tests the scripted airport intro and the passing airplane against the running game loop. Scene
 * events are built by hand on fresh objects; RecordedEvent is used for events whose own behaviour
 * is not checked and only appends its id to the shared Started list, which each setup clears.
 * BuildIntro wires the player and day jets, the events on them and the outside-terminal shot, then
 * creates the ScriptedSceneController last and steps once so it starts with every event present.
 * Time moves through Run and EngineLoop.Step, and the assertions pin the moments one shot hands
 * over to the next, so changed timings break these tests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Controllers.AudioControllers;
using Controllers.MainManagers;
using Controllers.ScriptedScenesControllers;
using Controllers.ScriptedScenesControllers.CameraControllers;
using Controllers.ScriptedScenesControllers.IntroSceneEvents;
using Controllers.World.Airplanes;
using UI.UiHelpScripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class IntroSceneTests : SceneTest
    {
        /// <summary>
        /// Static because events add to it from StartEvent, where no test instance is at hand.
        /// </summary>
        private static readonly List<string> Started = new List<string>();

        /// <summary>
        /// Records that the controller started the event and does nothing else.
        /// </summary>
        private class RecordedEvent : ScriptedSceneEvent
        {
            public override void StartEvent() => Started.Add(EventId);
        }

        /// <summary>
        /// Puts the event on the given object or on a new one named by the id; the id is what the
        /// controller looks events up by.
        /// </summary>
        private static T Event<T>(string id, GameObject go = null) where T : ScriptedSceneEvent
        {
            var sceneEvent = (go ?? new GameObject(id)).AddComponent<T>();
            sceneEvent.EventId = id;
            return sceneEvent;
        }

        /// <summary>
        /// An aircraft as the scene holds it: lights, engines, doors and gear.
        /// </summary>
        private static JetAirplaneController NewJet(string name)
        {
            // Built inactive and activated at the end, so the controllers find all their parts
            // filled when they wake.
            var root = new GameObject(name);
            root.SetActive(false);
            var jet = root.AddComponent<JetAirplaneController>();
            jet.LightController = Add<AirplaneLightsControllerAdvanced>("Lights", jet);
            // Each public field of the lights controller gets its own child with a Light, assigned
            // by reflection.
            foreach (var field in typeof(AirplaneLightsControllerAdvanced).GetFields())
            {
                var light = Add<AirplaneLightController>(field.Name, jet);
                light.LightSource = light.gameObject.AddComponent<Light>();
                field.SetValue(jet.LightController, light);
            }
            var engines = jet.EnginesController = Add<AirplaneEnginesController>("Engines", jet);
            engines.EnginesSound = Add<AudioSource>("Sound", jet);
            engines.EnginesSoundLowFreq = Add<AudioSource>("LowSound", jet);
            // Both engines share one propeller and one exhaust transform.
            engines.RightEngineRotationObject = engines.LeftEngineRotationObject = Add<Transform>("Propeller", jet);
            engines.RightEngineExhaustObject = engines.LeftEngineExhaustObject = Add<Transform>("Exhaust", jet);
            jet.LeftDoorController = Add<MovingPartController>("LeftDoor", jet);
            jet.RightDoorController = Add<MovingPartController>("RightDoor", jet);
            // The right door's 90 degrees and the gear's 100 degrees are what the tests read back
            // from the transforms.
            jet.RightDoorController.OpenedAngle = 90f;
            jet.ChassisMoveControllers = new List<MovingPartController> { Add<MovingPartController>("Gear", jet) };
            jet.ChassisMoveControllers[0].OpenedAngle = 100f;
            root.SetActive(true);
            return jet;
        }

        /// <summary>
        /// Holds the parts the tests inspect; Finished counts calls of the outside shot's finish
        /// callback.
        /// </summary>
        private class Intro
        {
            public ScriptedSceneController Controller;
            public PlayerCameraOutsideTerminalEvent Outside;
            public ScriptedCameraController Camera;
            public JetAirplaneController PlayerJet;
            public JetAirplaneController DayJet;
            public Animation Takeoff;
            public int Finished;
        }

        private static Intro BuildIntro()
        {
            StartGameInLevel();
            Started.Clear();
            var intro = new Intro { PlayerJet = NewJet("PlayerJet"), DayJet = NewJet("DayJet") };
            foreach (var id in new[] { "StartBackgroundJetPlaneTakeOff", "PlayerCameraInsideTerminalEvent", "DeparturesBoardIntroEvent", "PlayerCameraInsideAircraftEvent" })
            {
                Event<RecordedEvent>(id);
            }
            Event<PlayerPlaneInitializeSceneEvent>("InitializePlayerPlane", intro.PlayerJet.gameObject);
            Event<PreparePlayerPlaneEvent>("PreparePlayerPlaneEvent", intro.PlayerJet.gameObject);
            Event<PreparePlayerDayPlaneEvent>("PreparePlayerDayPlaneEvent", intro.DayJet.gameObject);
            // The takeoff animation sits on the player jet; its last played clip shows whether the
            // takeoff started.
            intro.Takeoff = Event<StartTakeoffPlayerPlaneEvent>("StartTakeoffPlayerPlaneEvent", intro.PlayerJet.gameObject).gameObject.AddComponent<Animation>();
            intro.Outside = Event<PlayerCameraOutsideTerminalEvent>("PlayerCameraOutsideTerminalEvent");
            intro.Outside.gameObject.AddComponent<Animation>();
            // Counting each finish lets a test tell a finish from a skip.
            intro.Outside.OnEventFinished = () => intro.Finished++;
            intro.Camera = Add<ScriptedCameraController>("OutsideCamera", intro.Outside);
            // The camera starts disabled; the outside shot switches it on.
            intro.Camera.gameObject.AddComponent<Camera>().enabled = false;
            // Created after every event exists; the single step lets it start its first events.
            intro.Controller = Add<ScriptedSceneController>("Intro");
            EngineLoop.Step(0.01f);
            return intro;
        }

        [Fact]
        public void IntroStartsItsEventsAndTheOutsideShotHandsOverAfterThirtySevenSeconds()
        {
            var intro = BuildIntro();
            var sign = Object.FindObjectOfType<SkipSceneSignController>();
            // Only these three start by themselves; the inside-aircraft event waits for the
            // outside shot.
            Assert.Equal(new[] { "StartBackgroundJetPlaneTakeOff", "PlayerCameraInsideTerminalEvent", "DeparturesBoardIntroEvent" }, Started);
            Assert.Equal("PlayerCameraInsideTerminalEvent", intro.Controller.CurrentMainEvent.EventId);
            // Before the outside shot the player jet's gear already stands at 100 degrees and the
            // day jet's lights are off.
            Assert.Equal(100f, intro.PlayerJet.ChassisMoveControllers[0].transform.localEulerAngles.x, 1);
            Assert.False(intro.DayJet.LightController.LandingLeft.LightSource.enabled);
            // An unknown id is refused with false.
            Assert.False(intro.Controller.StartEventById("NoSuchEvent"));

            Assert.True(intro.Controller.StartEventById("PlayerCameraOutsideTerminalEvent"));
            Assert.Same(intro.Outside, intro.Controller.CurrentMainEvent);
            Assert.True(intro.Camera.GetComponent<Camera>().enabled);
            // Half a second in, brightness is about half as the shot fades in; both jets' landing
            // lights are on and the right door is open at 90 degrees.
            Run(0.5f);
            Assert.InRange(intro.Camera.Brightness, 0.4f, 0.6f);
            Assert.True(intro.PlayerJet.LightController.LandingLeft.LightSource.enabled && intro.DayJet.LightController.LandingLeft.LightSource.enabled);
            Assert.Equal(90f, intro.PlayerJet.RightDoorController.transform.localEulerAngles.x, 1);
            // The skip sign appears between 2.9 s and 3.1 s into the shot.
            Run(2.4f);
            Assert.False(sign.SkipButton.activeSelf);
            Run(0.2f);
            Assert.True(sign.SkipButton.activeSelf);
            // The day aircraft runs up to power 0.5 from 3 s, the player's to 0.7 from 9 s.
            Run(9.5f);
            // At 12.6 s into the shot the day jet's pitch lies in a narrow band, while the player
            // jet's is only bounded.
            Assert.InRange(intro.DayJet.EnginesController.EnginesSound.pitch, 1.75f, 1.86f);
            Assert.InRange(intro.PlayerJet.EnginesController.EnginesSound.pitch, 1f, 2.32f);
            // At 36.9 s the shot still runs unfinished; by 37.5 s camera and skip button are off,
            // brightness is 0, the takeoff clip has played, the inside-aircraft event has started
            // and the finish callback has run once.
            Run(24.3f);
            Assert.True(intro.Camera.GetComponent<Camera>().enabled);
            Assert.Equal(0, intro.Finished);
            Run(0.6f);
            Assert.False(intro.Camera.GetComponent<Camera>().enabled || sign.SkipButton.activeSelf);
            Assert.Equal(0f, intro.Camera.Brightness);
            Assert.Equal("AirportIntroPlayerAircraftAnimation", intro.Takeoff.lastPlayedClip);
            Assert.Contains("PlayerCameraInsideAircraftEvent", Started);
            Assert.Equal(1, intro.Finished);
        }

        [Fact]
        public void SpaceSkipsTheShotAtOnceButNotAnEventThatNeverStarted()
        {
            var intro = BuildIntro();
            // Made current without being started, so Space must do nothing and no takeoff clip
            // plays.
            intro.Controller.CurrentMainEvent = intro.Outside;
            Input.SetKeyDown(KeyCode.Space);
            EngineLoop.Step(0.1f);
            Assert.Null(intro.Takeoff.lastPlayedClip);

            intro.Controller.StartEventById("PlayerCameraOutsideTerminalEvent");
            Run(1f);
            // Space one second into a started shot ends it at once: camera off, brightness 1,
            // takeoff played.
            Input.SetKeyDown(KeyCode.Space);
            EngineLoop.Step(0.1f);
            Assert.False(intro.Camera.GetComponent<Camera>().enabled);
            Assert.Equal(1f, intro.Camera.Brightness);
            Assert.Equal("AirportIntroPlayerAircraftAnimation", intro.Takeoff.lastPlayedClip);
            // Even 40 s later the finish callback has not run, so a skip is not counted as a
            // finish.
            Run(40f);
            Assert.Equal(0, intro.Finished);

            // Destroy takes effect at the end of a frame, so two steps pass before the skip sign
            // is expected gone with its controller.
            Object.Destroy(intro.Controller.gameObject);
            EngineLoop.Step(0.1f);
            EngineLoop.Step(0.1f);
            Assert.Null(Object.FindObjectOfType<SkipSceneSignController>());
        }

        [Fact]
        public void InsideShotsHandOverToTheOutsideShotAndThenToTheGame()
        {
            var game = StartGameInLevel();
            Started.Clear();
            // Only the inside-terminal and inside-aircraft events are real here; the outside one
            // just records that it started.
            var terminal = Event<PlayerCameraInsideTerminalEvent>("PlayerCameraInsideTerminalEvent");
            var camera = Add<ScriptedCameraController>("Camera", terminal).gameObject.AddComponent<Camera>();
            Event<RecordedEvent>("PlayerCameraOutsideTerminalEvent");
            var aircraft = Event<PlayerCameraInsideAircraftEvent>("PlayerCameraInsideAircraftEvent");
            Add<ScriptedCameraController>("Camera", aircraft).gameObject.AddComponent<Camera>();
            var controller = Add<ScriptedSceneController>("Intro");
            // The inside-terminal shot hands over between 9.9 s and 10.1 s and turns its camera
            // off.
            Run(9.9f);
            Assert.True(camera.enabled);
            Assert.Empty(Started);
            Run(0.2f);
            Assert.Equal(new[] { "PlayerCameraOutsideTerminalEvent" }, Started);
            Assert.False(camera.enabled);

            // Skipping the inside-aircraft shot starts loading the level at once; half a second
            // later the intro controller is gone and the local level runs.
            controller.StartEventById("PlayerCameraInsideAircraftEvent");
            Input.SetKeyDown(KeyCode.Space);
            EngineLoop.Step(0.1f);
            Assert.Equal(GameState.GameLogicLoadingSceneState, game.DataManager.MainGameLogic.GetCurrentGameState());
            Run(0.5f);
            Assert.Null(Object.FindObjectOfType<ScriptedSceneController>());
            Assert.Equal(GameState.GameLogicLocalLevelState, game.DataManager.MainGameLogic.GetCurrentGameState());
        }

        [Fact]
        public void AircraftPassesEveryTwoDayCyclesPlayingItsSoundAndMarkingTheDrop()
        {
            var game = StartGame();
            PassingAirplane airplane = null;
            // Manager and airplane are added on scene load and the manager is kept inactive until
            // its airplane is set, so it wakes with it.
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                var manager = Add<PassingAirplaneManager>("PassingAirplane");
                manager.gameObject.SetActive(false);
                airplane = manager.AirplaneModel = Add<PassingAirplane>("Airplane", manager);
                airplane.transform.position = new Vector3(100f, 300f, 0f);
                airplane.AirplaneModel = Add<Transform>("Model", airplane).gameObject;
                manager.gameObject.SetActive(true);
            };
            Run(3.5f);
            // The first atmosphere audio source is where the pass sound is expected to play.
            var sound = game.SoundManager.AudioSources.AtmosphereFxSources[0].GetComponent<AudioSource>();
            // Private flag read by reflection; it turns true once the airplane passes its drop
            // point.
            FieldInfo drop = typeof(PassingAirplane).GetField("_dropPointPassed", BindingFlags.Instance | BindingFlags.NonPublic);

            // After 2883 s of play in all the airplane is still parked and hidden; the next step
            // starts the flight at z -2980 with the model shown.
            Run(2875f, 1f);
            Run(4.5f, 0.5f);
            Assert.False(airplane.InFlight || airplane.AirplaneModel.activeSelf);
            EngineLoop.Step(0.1f);
            Assert.True(airplane.InFlight && airplane.AirplaneModel.activeSelf);
            Assert.Equal(-2980f, airplane.transform.position.z, 0);
            // Counted from the flight's start, the pass sound begins between 10.2 s and 10.7 s and
            // the drop point is passed between 14.7 s and 15.3 s; by 30.8 s the airplane is hidden
            // and back at its start.
            Run(10.2f, 0.1f);
            Assert.Null(sound.clip);
            Run(0.5f, 0.1f);
            Assert.Equal("airplane_pass", sound.clip.name);
            Run(4f, 0.1f);
            Assert.False((bool)drop.GetValue(airplane));
            Run(0.6f, 0.1f);
            Assert.True((bool)drop.GetValue(airplane));
            Run(15.5f, 0.1f);
            Assert.False(airplane.InFlight || airplane.AirplaneModel.activeSelf);
            AssertNear(new Vector3(100f, 300f, 0f), airplane.transform.position);
        }
    }
}
