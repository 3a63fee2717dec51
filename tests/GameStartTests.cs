/*
 * These tests check the game start and save flow. They cover the state machine path into the
 * level, the loader screen timing, the creation and teardown of the level managers, when save.json
 * is written, how each section is restored from it, new game, scene changes, and graphics presets.
 * Tests write a save file into DataPath before starting, then run frames and read the file back
 * with Newtonsoft JSON. EngineLoop.Quit and Reset between starts let a second game read what the
 * first one left behind.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Controllers.MainManagers;
using Models;
using Models.SaveModels;
using Newtonsoft.Json;
using Tools.FiniteStateMachine;
using UI.GameUi.HUD;
using UI.LoadingUi;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class GameStartTests : SceneTest
    {
        /// <summary>
        /// The game writes its save here, and tests seed it before starting.
        /// </summary>
        private string SaveFile => Path.Combine(DataPath, "save.json");

        private static LevelManager Level(Controllers.GameManager game) => game.DataManager.MainGameLogic.LevelManager;

        /// <summary>
        /// Reads the time of day through the environment director's save model, which is the value
        /// that ends up in the save.
        /// </summary>
        private static float DayTime(Controllers.GameManager game) => Level(game).EnvironmentDirector.GetSaveModel().DayTime;

        [Fact]
        public void StartLoadsTheLevelThroughEveryStateAfterThreeSeconds()
        {
            var log = CollectLog();
            var game = StartGame();
            // The state machine is private, so reflection reads it to record each state type name
            // as OnStateChanged fires. The expected list starts with initialization, so that state
            // is entered only after StartGame returns.
            var machine = (FiniteStateMachine)typeof(MainGameLogicManager)
                .GetField("_gameLogicStateMachine", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game.DataManager.MainGameLogic);
            var states = new List<string>();
            machine.OnStateChanged += m => states.Add(m.CurrentStateType.Name);

            // No loader screen exists before 2.9 s; by 3.1 s it is shown with the server
            // connection text.
            Run(2.9f);
            Assert.Null(Object.FindObjectOfType<LoaderScreen>());
            Run(0.2f);
            var loader = Object.FindObjectOfType<LoaderScreen>();
            Assert.Equal(Localization.Get("connection_to_server"), loader.LoadingBar.Label.text);
            // The bar followed the load to 0.6 before it completed.
            Assert.Equal(0.6f, loader.LoadingBar.FillSprite.fillAmount);
            // Another half second finishes the load and enters the local level state.
            Run(0.5f);

            Assert.Equal(new[] { "GameLogicInitializationState", "GameLogicWaitForLoadingSceneState", "GameLogicOnLevelLoadState",
                "GameLogicRestoreLevelFromSaveState", "GameLogicLocalLevelState" }, states);
            Assert.Equal(GameState.GameLogicLocalLevelState, game.DataManager.MainGameLogic.GetCurrentGameState());
            Assert.Equal("Forest", SceneManager.GetActiveScene().name);
            var level = Level(game);
            AssertNear(new Vector3(12f, 0f, -4f), level.Player.CachedTransform.position);
            // Each manager reference uses Unity's object-to-bool conversion, so this fails if any
            // one of them is missing or destroyed.
            Assert.True(level.TerrainResourcesManager && level.UnderfootResourcesSpawnController && level.LocationsManager &&
                        level.ItemCreationManager && level.PlayerConstructionsManager && level.PrePlacedBuildingsManager &&
                        level.EnvironmentDirector && level.PlayerBagSpawnController && level.WorldEnvironmentController && level.VehicleSpawnController);
            Assert.IsType<GameScreenView>(game.DisplayManager.CurrentScreen);
            Assert.Contains(log, line => line.Contains("GameLevelLoaded:Forest"));
            // The loader screen is gone again within 3.5 more seconds.
            Run(3.5f);
            Assert.Null(Object.FindObjectOfType<LoaderScreen>());
        }

        [Fact]
        public void LevelSavesAtOnceEveryThirtySecondsOnPauseAndQuit()
        {
            // Entering the level saves at once. The next save comes after 30 s, so nothing exists
            // at 29 s and the file is there by 30.5 s.
            StartGameInLevel();
            Assert.True(File.Exists(SaveFile));
            File.Delete(SaveFile);
            Run(29f);
            Assert.False(File.Exists(SaveFile));
            Run(1.5f);
            Assert.True(File.Exists(SaveFile));

            File.Delete(SaveFile);
            // Resuming, Pause(false), does not save; pausing does, and so does quitting.
            EngineLoop.Pause(false);
            Assert.False(File.Exists(SaveFile));
            EngineLoop.Pause(true);
            Assert.True(File.Exists(SaveFile));
            File.Delete(SaveFile);
            EngineLoop.Quit();
            Assert.True(File.Exists(SaveFile));
        }

        [Fact]
        public void SecondStartRestoresEverySectionOfTheLevel()
        {
            // Every section gets distinct values so that the comparison below catches any section
            // that is lost or altered on the way through its manager.
            var saved = new SceneSaveModel
            {
                SceneName = "Forest",
                PlayerConstructions = { new PlayerConstructionSaveModel { ConstructionName = "wall", Position = new[] { 1f, 0f, 2f } } },
                PrePlacedBuildings = { new PrePlacedBuildingSaveModel { BuildingId = "barn", IsDestroyed = true } },
                ResourceSpawnZoneSaveModels =
                {
                    new ResourceSpawnZoneSaveModel { ZoneId = "pines", RespawnTimers = { 0f, 50f } },
                    new ResourceSpawnZoneSaveModel { ZoneId = "rocks", RespawnTimers = { 0f } }
                },
                AnimalSpawnZoneSaveModels =
                {
                    new AnimalSpawnZoneSaveModel { ZoneId = "wolves", RespawnTimers = { 0f } },
                    new AnimalSpawnZoneSaveModel { ZoneId = "deer", RespawnTimers = { 100f } }
                },
                UnderfootResourcesSpawnSaveModel = new UnderfootResourcesSpawnSaveModel { TimeToNextSpawn = 7f },
                EnvironmentDirectorSaveModel = new EnvironmentDirectorSaveModel { DayTime = 1000f },
                LocationSaveModels = { new LocationSaveModel { LocationId = "lake", IsVisited = true } },
                PlayerPosition = new[] { 20f, 0f, 5f }
            };
            // IsEmpty false makes the game treat this as a real save rather than a blank one.
            var save = new SaveModel { IsEmpty = false };
            save.AllScenesSaveModel.ScenesData["Forest"] = saved;
            Directory.CreateDirectory(DataPath);
            File.WriteAllText(SaveFile, JsonConvert.SerializeObject(save));

            var game = StartGame();
            Run(3.1f);
            // The level saved at once after the restore: every section went through its manager and back.
            var written = JsonConvert.DeserializeObject<SaveModel>(File.ReadAllText(SaveFile)).AllScenesSaveModel.ScenesData["Forest"];
            // Comparing the serialized JSON compares every field of the scene data at once.
            Assert.Equal(JsonConvert.SerializeObject(saved), JsonConvert.SerializeObject(written));

            // Quit saves the day time reached after 10 s. The second start's 3.1 s add at most 0.2
            // to the restored value.
            Run(10f);
            float dayTime = DayTime(game);
            EngineLoop.Quit();
            EngineLoop.Reset();
            var second = StartGame();
            Run(3.1f);
            Assert.InRange(DayTime(second), dayTime, dayTime + 0.2f);
        }

        [Fact]
        public void EmptySaveOrOneWithoutTheSceneTakesNewGameSettings()
        {
            // A save with no Forest entry and a missing file both lead to new game settings, with
            // the day starting at 360.
            var save = new SaveModel { IsEmpty = false };
            save.AllScenesSaveModel.ScenesData["Elsewhere"] = new SceneSaveModel { SceneName = "Elsewhere" };
            Directory.CreateDirectory(DataPath);
            File.WriteAllText(SaveFile, JsonConvert.SerializeObject(save));
            var game = StartGame();
            Run(3.1f);
            Assert.Equal(360f, DayTime(game), 0);

            File.Delete(SaveFile);
            EngineLoop.Reset();
            game = StartGame();
            Run(3.1f);
            Assert.Equal(360f, DayTime(game), 0);
        }

        [Fact]
        public void NewGameClearsTheSaveAndPlaysTheFlowAgain()
        {
            var game = StartGameInLevel();
            Run(20f);
            // StartNewGame deletes the save immediately and returns to the loading scene state.
            // Half a second later the level runs again with a fresh 360 day time and a new save.
            game.DataManager.MainGameLogic.StartNewGame();
            Assert.False(File.Exists(SaveFile));
            Assert.Equal(GameState.GameLogicLoadingSceneState, game.DataManager.MainGameLogic.GetCurrentGameState());
            Run(0.5f);
            Assert.Equal(GameState.GameLogicLocalLevelState, game.DataManager.MainGameLogic.GetCurrentGameState());
            Assert.InRange(DayTime(game), 360f, 361f);
            Assert.True(File.Exists(SaveFile));
        }

        [Fact]
        public void SceneChangeTearsTheLevelDownAndEntersTheGlobalMapOrKeepsTheState()
        {
            var game = StartGameInLevel();
            var logic = game.DataManager.MainGameLogic;
            var level = Level(game);
            // One 0.1 s frame after the scene change, the level's references already compare equal
            // to null under Unity's destroyed-object equality.
            logic.LoadNewScene("GlobalMap");
            EngineLoop.Step(0.1f);
            Assert.True(level.Player == null && level.TerrainResourcesManager == null && level.EnvironmentDirector == null && level.WorldEnvironmentController == null);
            Run(0.5f);
            // On the global map the current screen is hidden and saves come every 60 s, so none
            // exists at 59 s and one does by 60.5 s.
            Assert.Equal(GameState.GameLogicGlobalMapState, logic.GetCurrentGameState());
            Assert.False(game.DisplayManager.CurrentScreen.gameObject.activeSelf);
            File.Delete(SaveFile);
            Run(59f);
            Assert.False(File.Exists(SaveFile));
            Run(1.5f);
            Assert.True(File.Exists(SaveFile));

            // Loading the loading scene leaves the logic in its loading state rather than entering
            // a level.
            logic.LoadNewScene("SceneLoading");
            Run(0.5f);
            Assert.Equal("SceneLoading", SceneManager.GetActiveScene().name);
            Assert.Equal(GameState.GameLogicLoadingSceneState, logic.GetCurrentGameState());
        }

        [Fact]
        public void StoredPresetIsAppliedInTheLevelAndSavedSettingsLastToTheNextStart()
        {
            // The preset stored in PlayerPrefs replaces the High preset set before the level. Low
            // also turns off hit particles.
            PlayerPrefs.SetString("GraphicsPreset", "Low");
            var game = StartGame();
            var settings = game.DataManager.ResourcesManager.SettingsManager;
            settings.CurrentPreset.GraphicsSettings.SetPreset(GameSettings.GraphicsPresets.High);
            Run(3.5f);
            Assert.Equal(GameSettings.GraphicsPresets.Low, settings.CurrentPreset.GraphicsSettings.Preset);
            Assert.False(settings.CurrentPreset.GraphicsSettings.ShowHitParticles);

            // After SaveSettings, the next start reads Medium immediately, before any frame runs.
            settings.CurrentPreset.GraphicsSettings.SetPreset(GameSettings.GraphicsPresets.Medium);
            settings.SaveSettings();
            EngineLoop.Reset();
            game = StartGame();
            Assert.Equal(GameSettings.GraphicsPresets.Medium, game.DataManager.ResourcesManager.SettingsManager.CurrentPreset.GraphicsSettings.Preset);
        }
    }
}
