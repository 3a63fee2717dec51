/*
 * Runs the top-level game flow by creating the save, global world, level and scene managers and
 * then driving them through a finite state machine. Its states initialize the world, wait for a
 * scene to load, build and restore a level, and autosave while on a level or the global map. A
 * finished scene load arrives through the OnSceneLoadComplete event, which picks the next state by
 * scene type. Saves on pause or quit happen only in the two steady states, so a level that is
 * still being built is not written.
 */
using System.Collections;
using Controllers.GameScenesManagement;
using Controllers.Save;
using Controllers.World.GlobalWorldScripts;
using Models.SaveModels;
using Tools.FiniteStateMachine;
using UnityEngine;

namespace Controllers.MainManagers {
    public class MainGameLogicManager : MonoBehaviour {

        public SaveLoadManager SaveLoadManager { get; private set; }
        public LevelManager LevelManager { get; private set; }
        public GlobalWorldController GlobalWorldController { get; private set; }
        public GameScenesManager GameScenesManager { get; private set; }

        private MainGameLogicStateMachine _gameLogicStateMachine;
        private Coroutine _saveCoroutine;
        private Coroutine _waitCoroutine;

        /// <summary>
        /// Creates the four managers as components of one child object in the order shown, and only
        /// then builds the state machine and hooks the scene-load event. Loading starts after a
        /// three second wait only when the stored privacy-policy acceptance equals the current
        /// policy version string. Otherwise the acceptance dialog is shown and nothing here
        /// activates the state machine.
        /// </summary>
        public void Initialize() {
            GameObject mainGameLogicScripts = AssetResourcesManager.CreateEmptyGameObject("MainGameLogicScripts", transform);
            SaveLoadManager = mainGameLogicScripts.AddComponent<SaveLoadManager>();
            SaveLoadManager.Initialize();
            GlobalWorldController = mainGameLogicScripts.AddComponent<GlobalWorldController>();
            GlobalWorldController.Initialize();
            LevelManager = mainGameLogicScripts.AddComponent<LevelManager>();
            LevelManager.Initialize();
            GameScenesManager = mainGameLogicScripts.AddComponent<GameScenesManager>();
            GameScenesManager.Initialize();

            _gameLogicStateMachine = new MainGameLogicStateMachine(this);
            GameScenesManager.OnSceneLoadComplete += OnSceneLoadComplete;
            
            SimpleJSON.IAPHelper.Create();
            SimpleJSON.IAPHelper.inst.Request_IAPFlag();
            MyAdsManager.Instance.IsAdsAvailable(eMyAdsTypes.VIDEO);
            if (PlayerPrefs.HasKey("AcceptedPrivacyPolicy") &&PlayerPrefs.GetString("AcceptedPrivacyPolicy")==UI.GameUi.GameDialogs.UiAcceptPrivacyPolicyDialog.PrivacyPolicyVersion)
            {
                StartLoadingCoroutine();
            }
            else
            {
                DisplayManager.Instance.ShowDialogView("AcceptPrivacyPolicyDialog",null);
            }
        }
        
        public void StartLoadingCoroutine() {
            // The handle is kept so StopLoading can cancel the wait before StartLoading runs.
            _waitCoroutine = StartCoroutine(WaitLoadingCoroutine());
        }
        
        public GameState GetCurrentGameState() {
            // Holds the enum default until the state machine reports its first state change.
            return _gameLogicStateMachine.CurrentGameState;
        }
        
        /// <summary>
        /// Returns true only when a pending wait was cancelled. Once the wait has ended its handle
        /// is cleared, so the call returns false and loading has already begun.
        /// </summary>
        public bool StopLoading() {
            if (_waitCoroutine != null) {
                StopCoroutine(_waitCoroutine);
                _waitCoroutine = null;
                return true;
            }
            return false;
        }

        public void ContinueLoadingGame() {
            _gameLogicStateMachine.GoTo<GameLogicInitializationState>();
        }

        public void StartNewGame() {
            // The save model is cleared before the initialization state is entered, so that state
            // reads its initial data after the clear.
            SaveLoadManager.ClearSaveModel();
            _gameLogicStateMachine.GoTo<GameLogicInitializationState>();
        }

        public void StartAutoSaveCoroutine(float period = 30.0f) {
            // Stopping first keeps at most one autosave loop running. The loop saves at once and
            // then every period seconds: with 30 it saves at 0, 30 and 60 seconds and so on until
            // it is stopped.
            StopAutoSaveCoroutine();
            _saveCoroutine = StartCoroutine(AutoSaveCoroutine(period));
        }
        
        public void StopAutoSaveCoroutine() {
            if (_saveCoroutine != null) {
                StopCoroutine(_saveCoroutine);
                _saveCoroutine = null;
            }
        }

        public void LoadCurrentPlayerScene() {
            GameSceneData playerScene = GlobalWorldController.GetPlayerPlaceOnGlobalMap();
            LoadNewScene(playerScene.SceneName);
        }
        
        public void LoadNewScene(string sceneName) {
            // Entering the wait state first means TrySaveGame skips saving while the old level is
            // torn down and the new scene loads.
            _gameLogicStateMachine.GoTo<GameLogicWaitForLoadingSceneState>();
            LevelManager.OnStartNewSceneLoading();
            GameScenesManager.LoadLevelOnAsync(sceneName);
        }

        private void OnApplicationPause(bool pauseStatus) {
            if (pauseStatus) {
                TrySaveGame();
            }
        }

        private void OnApplicationQuit() {
            TrySaveGame();
        }
        
        /// <summary>
        /// Scene types other than GameLevel and GlobalWorld cause no transition, leaving the
        /// machine in the wait state.
        /// </summary>
        private void OnSceneLoadComplete(GameSceneData gameSceneData) {
            if (gameSceneData.SceneType == GameSceneType.GameLevel) {
                _gameLogicStateMachine.GoTo<GameLogicOnLevelLoadState>();
            } else if (gameSceneData.SceneType == GameSceneType.GlobalWorld) {
                _gameLogicStateMachine.GoTo<GameLogicGlobalMapState>();
            }
        }

        private IEnumerator AutoSaveCoroutine(float period) {
            while (true) {
                SaveLoadManager.SaveGame(false);
                yield return new WaitForSeconds(period);
            }
        }

        private IEnumerator WaitLoadingCoroutine()
        {
            yield return new WaitForSeconds(3.0f);
            // The handle is cleared before StartLoading, so StopLoading called from here on
            // reports false.
            _waitCoroutine = null;
            StartLoading();
        }

        private void StartLoading()
        {
            GameManager.Instance.DisplayManager.SetLoaderContents(0.0f, "connection_to_server");
            _gameLogicStateMachine.Activate();
        }

        private void TrySaveGame() {
            // The null check covers a pause or quit that arrives before Initialize has built the
            // state machine.
            if (_gameLogicStateMachine != null) {
                if (_gameLogicStateMachine.CurrentStateType == typeof(GameLogicLocalLevelState) ||
                    _gameLogicStateMachine.CurrentStateType == typeof(GameLogicGlobalMapState)) {
                    SaveLoadManager.SaveGame(false);
                }
            }
        }
    }

    #region GameLogicStates
        
    public class GameLogicInitializationState : FsmBaseState {
        private MainGameLogicManager _gameLogic;
        
        public override void Initialize() {
            _gameLogic = StateParams as MainGameLogicManager;
        }
        
        /// <summary>
        /// Hands the initial save data to the global world controller; this state has no transition
        /// of its own.
        /// </summary>
        public override void Enter() {
            SaveModel initialSaveModel = _gameLogic.SaveLoadManager.GetInitialSavedGameData();
            _gameLogic.GlobalWorldController.LoadWorldState(initialSaveModel);
        }
    }

    public class GameLogicWaitForLoadingSceneState : FsmBaseState {
    }

    public class GameLogicOnLevelLoadState : FsmBaseState {
        private MainGameLogicManager _gameLogic;
        
        public override void Initialize() {
            _gameLogic = StateParams as MainGameLogicManager;
        }
        
        /// <summary>
        /// Builds the level in a fixed order. The player comes first because
        /// RestorePlayerVehicleOwner reads it, then the world controller and sub-managers, then
        /// vehicles, which must exist before the player is put back into the nearest one. It then
        /// moves straight on to restoring from the save.
        /// </summary>
        public override void Enter() {
            // ReSharper disable once FlagArgument
            SoundManager.Instance.StopAllMusic(0.0f);
            GameManager.Instance.DisplayManager.InitializeGameMenu();
            
            LevelManager levelManager = _gameLogic.LevelManager;
            levelManager.PlacePlayerOnScene();
            levelManager.InitializeWorldController(_gameLogic.GameScenesManager.CurrentSceneData);
            levelManager.CreateLevelSubManagers(_gameLogic.GameScenesManager.CurrentSceneData);
            levelManager.SpawnVehiclesOnScene();
            levelManager.RestorePlayerVehicleOwner();
            GoTo<GameLogicRestoreLevelFromSaveState>();
        }
    }

    public class GameLogicRestoreLevelFromSaveState : FsmBaseState {
        private MainGameLogicManager _gameLogic;
        
        public override void Initialize() {
            _gameLogic = StateParams as MainGameLogicManager;
        }

        /// <summary>
        /// Restores sub-manager state from the current save model before settings and the
        /// level-loaded utilities run, then enters the local level state where autosaving starts.
        /// </summary>
        public override void Enter() {
            LevelManager levelManager = _gameLogic.LevelManager;
            levelManager.RestoreFromModel(_gameLogic.SaveLoadManager.GetCurrentSaveModel());
            GameManager.Instance.DataManager.ResourcesManager.SettingsManager.ApplySettingsInGameLevel();
            GameManager.Instance.DataManager.Utilities.RunTestsOnLevelWasLoaded();
            GameManager.Instance.DataManager.Utilities.ShowConvertLegacySaveDialog();

            GoTo<GameLogicLocalLevelState>();
        }
    }

    public class GameLogicLocalLevelState : FsmBaseState {
        private MainGameLogicManager _gameLogic;

        public override void Initialize() {
            _gameLogic = StateParams as MainGameLogicManager;
        }

        public override void Enter() {
            // Autosaves every 30 seconds while on a local level, and Exit stops the loop.
            _gameLogic.StartAutoSaveCoroutine(30.0f);
        }

        public override void Exit() {
            _gameLogic.StopAutoSaveCoroutine();
        }
    }

    public class GameLogicGlobalMapState : FsmBaseState {
        private MainGameLogicManager _gameLogic;

        public override void Initialize() {
            _gameLogic = StateParams as MainGameLogicManager;
        }

        public override void Enter() {
            GameManager.Instance.DisplayManager.HideCurrentScreenView();
            // On the global map the autosave period is 60 seconds, twice the local level period.
            _gameLogic.StartAutoSaveCoroutine(60.0f);
        }

        public override void Exit() {
            _gameLogic.StopAutoSaveCoroutine();
        }
    }

    #endregion

    public class MainGameLogicStateMachine : FiniteStateMachine {
        
        public GameState CurrentGameState;

        public MainGameLogicStateMachine(MonoBehaviour mainObject) : base(mainObject) {
        }
        
        /// <summary>
        /// The handler is subscribed before the first GoTo, so the initialization state is also
        /// recorded in CurrentGameState.
        /// </summary>
        public override void Activate() {
            OnStateChanged += OnStateChangedHandler;
            GoTo<GameLogicInitializationState>();
        }
        
        /// <summary>
        /// Maps the current state's class name to a GameState value; the wait state maps to
        /// GameLogicLoadingSceneState, and any unlisted name leaves the value unchanged.
        /// </summary>
        private void OnStateChangedHandler(FiniteStateMachine finiteStateMachine) {
            switch (finiteStateMachine.CurrentStateType.Name) {
                case "GameLogicInitializationState":
                    CurrentGameState = GameState.GameLogicInitializationState;
                    break;
                case "GameLogicWaitForLoadingSceneState":
                    CurrentGameState = GameState.GameLogicLoadingSceneState;
                    break;
                case "GameLogicOnLevelLoadState":
                    CurrentGameState = GameState.GameLogicOnLevelLoadState;
                    break;
                case "GameLogicRestoreLevelFromSaveState":
                    CurrentGameState = GameState.GameLogicRestoreLevelFromSaveState;
                    break;
                case "GameLogicLocalLevelState":
                    CurrentGameState = GameState.GameLogicLocalLevelState;
                    break;
                case "GameLogicGlobalMapState":
                    CurrentGameState = GameState.GameLogicGlobalMapState;
                    break;
            }
        }
    }
}
