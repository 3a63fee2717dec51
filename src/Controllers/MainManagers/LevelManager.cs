/*
 * Builds, drives, saves and tears down the per-level sub-managers of a loaded scene. Initialize
 * sets up the pool and waypoint components once, on a child carrier object. Then, for each level
 * load, the world controller and the sub-managers are created as children, most of them only when
 * the scene data lists the matching content type. Update ticks the created sub-managers each
 * frame. GetModel and RestoreFromModel move their state to and from a save model keyed by scene
 * name, and OnSceneUnload releases them before the next scene loads. Sub-manager properties are
 * assigned only when created, so callers check them for null before use.
 */
using Controllers.Characters.AI.NavigationAI;
using Controllers.Characters.PlayerControllers;
using Controllers.GameSceneEffectors;
using Controllers.GameScenesManagement;
using Controllers.GlobalMapViewScripts;
using Controllers.Target;
using Controllers.World;
using Controllers.World.Boats;
using Controllers.World.GlobalWorldScripts;
using Controllers.World.Locations;
using Controllers.World.SceneEnvironment;
using Controllers.World.Spawn;
using Controllers.World.Technics;
using Models.Enums;
using Models.SaveModels;
using ThirdParty.NavMeshComponents;
using UnityEngine;

namespace Controllers.MainManagers {
    public class LevelManager : MonoBehaviour {

        public WorldEnvironmentController WorldEnvironmentController { get; private set; }
        public TerrainResourcesManager TerrainResourcesManager { get; private set; }
        public ItemCreationManager ItemCreationManager { get; private set; }
        public PlayerConstructionsManager PlayerConstructionsManager { get; private set; }
        public PrePlacedBuildingsManager PrePlacedBuildingsManager { get; private set; }
        public GlobalMapView GlobalMapView { get; private set; }
        public ObjectPoolController ObjectPoolController { get; private set; }
        public PlayerBagSpawnController PlayerBagSpawnController { get; private set; }
        public SceneVehiclesSpawnController VehicleSpawnController { get; private set; }
        public WayPointController WayPointController { get; private set; }
        public UnderfootResourcesSpawnController UnderfootResourcesSpawnController { get; private set; }
        public EnvironmentDirector EnvironmentDirector { get; private set; }
        public LocationsManager LocationsManager { get; private set; }
        /// <summary>
        /// Set by CreateLevelSubManagers to the level's data and replaced by the scene-loading
        /// entry in OnStartNewSceneLoading. GetModel, RestoreFromModel and
        /// GetDefaultSpawnPositionOnCurrentScene all read it, so it must be set before they run.
        /// </summary>
        public GameSceneData SelectedScene { get; set; }
        /// <summary>
        /// Assigned by PlacePlayerOnScene; RestorePlayerVehicleOwner and IsPlayerInSafePlace
        /// dereference it without a check, so a player has to be placed first.
        /// </summary>
        public PlayerViewController Player;
        public bool EnableDebug;

        private GameManager _gameManager;
        private MainGameLogicManager _mainGameLogic;
        /// <summary>
        /// Child object that holds the components created once in Initialize (pool, waypoints) and
        /// also parents the pre-placed buildings manager.
        /// </summary>
        private GameObject _scriptsCarrierGo;

        /// <summary>
        /// Must run once before any level is built, because CreateLevelSubManagers reads
        /// _gameManager for analytics and parents a manager under _scriptsCarrierGo, both set here.
        /// </summary>
        public void Initialize() {
            _gameManager = GameManager.Instance;
            _mainGameLogic = _gameManager.DataManager.MainGameLogic;
            _scriptsCarrierGo = AssetResourcesManager.CreateEmptyGameObject("LevelManagerScripts", transform);

            // The map view is looked up among existing scene objects rather than created, so this
            // stays null if no such component exists when Initialize runs.
            GlobalMapView = FindObjectOfType<GlobalMapView>();
            ObjectPoolController = _scriptsCarrierGo.AddComponent<ObjectPoolController>();
            ObjectPoolController.Initialize();
            WayPointController = _scriptsCarrierGo.AddComponent<WayPointController>();
        }
        
        /// <summary>
        /// Each level gets its WorldEnvironmentController on a fresh child root; OnSceneUnload
        /// destroys that whole root object.
        /// </summary>
        public void InitializeWorldController(GameSceneData levelData) {
            GameObject worldEnvironmentGo = AssetResourcesManager.CreateEmptyGameObject("WorldEnvironmentControllerRoot", transform);
            WorldEnvironmentController = worldEnvironmentGo.AddComponent<WorldEnvironmentController>();
            WorldEnvironmentController.Initialize(levelData);
        }
        
        /// <summary>
        /// Only scenes of type GameLevel get sub-managers; for any other type only SelectedScene
        /// changes and the sub-manager properties keep their current values. Locations, item
        /// creation and bag spawning are created for every game level, while terrain,
        /// constructions, pre-placed buildings, environment and vehicles each need GetLevelContent
        /// to return non-null for their content type.
        /// </summary>
        public void CreateLevelSubManagers(GameSceneData levelData) {
            SelectedScene = levelData;

            if (SelectedScene.SceneType == GameSceneType.GameLevel) {
                _gameManager.DataManager.NetworkPart.Analytics.LogScreen("GameLevelLoaded:" + levelData.SceneName);

                // Terrain content brings two managers, terrain resources and the underfoot
                // resources spawner, and GetModel reads both under the same content check.
                if (SelectedScene.GetLevelContent(LevelContentType.Terrain) != null) {
                    GameObject terrainResourcesManagerGo = AssetResourcesManager.CreateEmptyGameObject("TerrainResourcesManager", transform);
                    TerrainResourcesManager = terrainResourcesManagerGo.AddComponent<TerrainResourcesManager>();
                    TerrainResourcesManager.Initialize(SelectedScene);

                    GameObject UnderFootResourcesSpawnControllerGo = AssetResourcesManager.CreateEmptyGameObject("UnderfootResourcesSpawnController", transform);
                    UnderfootResourcesSpawnController = UnderFootResourcesSpawnControllerGo.AddComponent<UnderfootResourcesSpawnController>();
                    UnderfootResourcesSpawnController.Initialize(levelData);
                }

                GameObject locationsManagerGo = AssetResourcesManager.CreateEmptyGameObject("LocationsManager", transform);
                LocationsManager = locationsManagerGo.AddComponent<LocationsManager>();
                LocationsManager.Initialize();

                GameObject itemCreationManagerGo = AssetResourcesManager.CreateEmptyGameObject("ItemCreationManager", transform);
                ItemCreationManager = itemCreationManagerGo.AddComponent<ItemCreationManager>();
                ItemCreationManager.Initialize();

                if (SelectedScene.GetLevelContent(LevelContentType.Constructions) != null) {
                    GameObject playerConstructionsManagerGo = AssetResourcesManager.CreateEmptyGameObject("PlayerConstructionsManager", transform);
                    PlayerConstructionsManager = playerConstructionsManagerGo.AddComponent<PlayerConstructionsManager>();
                    // This one receives the LevelManager itself, where the other sub-managers here
                    // get either the scene data or no argument.
                    PlayerConstructionsManager.Initialize(this);
                }
                
                if (SelectedScene.GetLevelContent(LevelContentType.PrePlacedBuilding) != null) {
                    // Parented under the carrier object instead of this transform, and
                    // OnSceneUnload removes it by destroying its GameObject rather than through a
                    // ManualDestroy call.
                    GameObject prePlacedBuildingManagerGo =
                        AssetResourcesManager.CreateEmptyGameObject("PrePlacedBuildingManager",  _scriptsCarrierGo.transform);
                    PrePlacedBuildingsManager = prePlacedBuildingManagerGo.AddComponent<PrePlacedBuildingsManager>();
                    PrePlacedBuildingsManager.Initialize();
                }
                
                if (SelectedScene.GetLevelContent(LevelContentType.Enviroment) != null) {
                    GameObject environmentDirectorGo = AssetResourcesManager.CreateEmptyGameObject("EnvironmentDirector", transform);
                    EnvironmentDirector = environmentDirectorGo.AddComponent<EnvironmentDirector>();
                    EnvironmentDirector.Initialize();
                }

                if (SelectedScene.GetLevelContent(LevelContentType.Transport) != null) {
                    GameObject vehicleSpawnControllerGo = AssetResourcesManager.CreateEmptyGameObject("VehicleSpawnController", transform);
                    VehicleSpawnController = vehicleSpawnControllerGo.AddComponent<SceneVehiclesSpawnController>();
                    VehicleSpawnController.Initialize();
                }
                
                GameObject bagSpawnControllerGo = AssetResourcesManager.CreateEmptyGameObject("PlayerBagSpawnController", transform);
                PlayerBagSpawnController = bagSpawnControllerGo.AddComponent<PlayerBagSpawnController>();
                PlayerBagSpawnController.Initialize();
            }
        }

        /// <summary>
        /// Tears down the current level first, then points SelectedScene at the "SceneLoading"
        /// entry of the scenes table, so scene name and spawn position reads refer to the loading
        /// scene until the next CreateLevelSubManagers.
        /// </summary>
        public void OnStartNewSceneLoading() {
            OnSceneUnload();
            SelectedScene = ModelsManager.ModelsData.ScenesData["SceneLoading"];
        }

        public void PlacePlayerOnScene() {
            // Instantiated from the "Player" reference with no parent, so the player object is not
            // a child of this manager.
            GameObject playerGo = AssetResourcesManager.InstantiateFromReference("Player", null, false);
            Player = playerGo.GetComponent<PlayerViewController>();
            Player.Initialize();
        }

        public void SpawnVehiclesOnScene() {
            // The controller exists only for scenes with transport content, so other scenes spawn
            // no vehicles here.
            if (VehicleSpawnController != null) {
                VehicleSpawnController.SpawnVehiclesOnSceneLoading();
            }
        }

        public void RestorePlayerVehicleOwner() {
            // Needs PlacePlayerOnScene and SpawnVehiclesOnScene to have run, since it reads the
            // player's in-vehicle flag and searches for the vehicle nearest the player's position.
            // The nearest vehicle is tried as a car first and the method returns once it is
            // entered; only a non-car is tried as a boat, and any other vehicle type is left
            // alone.
            if (Player.GlobalPlayer.PlayerStatsController.IsInsideVehicle && VehicleSpawnController != null) {
                MonoBehaviour nearestVehicle = VehicleSpawnController.FindNearestToPlayerVehicle(Player.CachedTransform.position);
                if (nearestVehicle != null) {

                    SceneCarViewController car = nearestVehicle as SceneCarViewController;
                    if (car != null) {
                        car.PlayerEnter();
                        return;
                    }

                    SceneBoatViewController boat = nearestVehicle as SceneBoatViewController;
                    if (boat != null) {
                        boat.PlayerEnter();
                    }
                    
                }
            }
        }
        
        /// <summary>
        /// The scene name is always written, and each other part is filled only when its manager or
        /// content exists, leaving the rest at their defaults. Pre-placed buildings, terrain and
        /// environment are gated by the scene content check instead of a null check, relying on
        /// CreateLevelSubManagers having created those managers for the same content.
        /// </summary>
        public SceneSaveModel GetModel() {
            SceneSaveModel sceneSaveModel = new SceneSaveModel();
            sceneSaveModel.SceneName = SelectedScene.SceneName;
            if (PlayerConstructionsManager != null) {
                PlayerConstructionsManager.AddPlayerConstructionsDataToSaveModel(sceneSaveModel);
            }
            if (SelectedScene.GetLevelContent(LevelContentType.PrePlacedBuilding) != null) {
                sceneSaveModel.PrePlacedBuildings = PrePlacedBuildingsManager.GetItemsToSerialize();
            }
            if (SelectedScene.GetLevelContent(LevelContentType.Terrain) != null) {
                sceneSaveModel.ResourceSpawnZoneSaveModels =
                    TerrainResourcesManager.ResourceSpawnZonesAgregator.GetSaveModels();
                sceneSaveModel.AnimalSpawnZoneSaveModels = 
                    TerrainResourcesManager.BasicLifeFormsSpawnZonesAgregator.GetSaveModels();
                sceneSaveModel.UnderfootResourcesSpawnSaveModel =
                    UnderfootResourcesSpawnController.GetSaveModel();
            }
            if (SelectedScene.GetLevelContent(LevelContentType.Enviroment) != null) {
                sceneSaveModel.EnvironmentDirectorSaveModel = EnvironmentDirector.GetSaveModel();
            }
            if (LocationsManager != null) {
                sceneSaveModel.LocationSaveModels = LocationsManager.GetLocationSaveModels();
            }
            return sceneSaveModel;
        }

        /// <summary>
        /// An empty save, or a save with no entry under the current scene name, falls back to
        /// SetNewGameSettings; otherwise each existing sub-manager restores its part from that
        /// scene's entry. Bag views are spawned only on this restore path, so a scene without saved
        /// data gets no bags from here.
        /// </summary>
        public void RestoreFromModel(SaveModel gameWorldSaveModel) {
            if (gameWorldSaveModel.IsEmpty) {
                SetNewGameSettings();
            } else {
                if (gameWorldSaveModel.AllScenesSaveModel.ScenesData.ContainsKey(SelectedScene.SceneName)) {
                    SceneSaveModel sceneSaveModel = gameWorldSaveModel.AllScenesSaveModel.ScenesData[SelectedScene.SceneName];
                    if (PlayerConstructionsManager != null) {
                        PlayerConstructionsManager.RestoreFromModel(sceneSaveModel);
                    }
                    if (PrePlacedBuildingsManager != null) {
                        PrePlacedBuildingsManager.RestoreFromSaveModel(sceneSaveModel);
                    }
                    if (TerrainResourcesManager != null) {
                        TerrainResourcesManager.SetModel(sceneSaveModel);
                    }
                    if (UnderfootResourcesSpawnController != null) {
                        UnderfootResourcesSpawnController.RestoreFromModel(sceneSaveModel);
                    }
                    if (EnvironmentDirector != null) {
                        EnvironmentDirector.SetModel(sceneSaveModel);
                    }
                    if (PlayerBagSpawnController != null) {
                        PlayerBagSpawnController.SpawnBagViewsOnSceneLoading();
                    }
                    if (LocationsManager != null) {
                        LocationsManager.RestoreState(sceneSaveModel.LocationSaveModels);
                    }
                } else {
                    SetNewGameSettings();
                }
            }
        }

        /// <summary>
        /// Resets only terrain resources, environment and locations; the other sub-managers have no
        /// new-game step in this method.
        /// </summary>
        public void SetNewGameSettings() {
            if (TerrainResourcesManager != null) {
                TerrainResourcesManager.SetNewGameSettings();
            }
            if (EnvironmentDirector != null) {
                EnvironmentDirector.SetNewGameSettings();
            }
            if (LocationsManager != null) {
                LocationsManager.SetNewGameSettings();
            }
        }

        /// <summary>
        /// Releases every sub-manager that exists, then clears the global map's local views and the
        /// nav mesh baker's static data. The pool is cleared rather than destroyed because it is
        /// created once in Initialize and serves later levels too. Pre-placed buildings and the
        /// world environment root are removed with Destroy, which Unity carries out at the end of
        /// the frame.
        /// </summary>
        public void OnSceneUnload() {
            if (TerrainResourcesManager != null) {
                TerrainResourcesManager.ManualDestroy();
            }
            if (PlayerConstructionsManager != null) {
                PlayerConstructionsManager.ManualDestroy();
            }
            if (PlayerBagSpawnController != null) {
                PlayerBagSpawnController.ManualDestroy();
            }
            if (UnderfootResourcesSpawnController != null) {
                UnderfootResourcesSpawnController.ManualDestroy();
            }
            if (ItemCreationManager != null) {
                ItemCreationManager.ManualDestroy();
            }
            if (VehicleSpawnController != null) {
                VehicleSpawnController.ManualDestroy();
            }
            if (ObjectPoolController != null) {
                ObjectPoolController.ClearAll();
            }
            if (EnvironmentDirector != null) {
                EnvironmentDirector.ManualDestroy();
            }
            if (LocationsManager != null) {
                LocationsManager.ManualDestroy();
            }
            // The map view is reached through GlobalWorldController here, not through this
            // manager's own GlobalMapView property.
            GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController.GlobalMapView.ClearLocalViews();
            if (PrePlacedBuildingsManager != null) {
                Destroy(PrePlacedBuildingsManager.gameObject);
            }
            if (WorldEnvironmentController != null) {
                Destroy(WorldEnvironmentController.gameObject);
            }
            if (Player != null) {
                Player.ManualDestroy();
            }
            BoxNavMeshBaker.ClearStaticData();
        }
        
        public Vector3 GetDefaultSpawnPositionOnCurrentScene() {
            // After OnStartNewSceneLoading this is the loading scene's respawn position, not the
            // previous level's.
            return SelectedScene.RespawnPosition;
        }
        
        public bool IsPlayerInSafePlace() {
            // Casts a sphere of radius 7 upward for 15 units from the player, ignoring triggers
            // and using the layer mask as given. The first hit carrying an ImTarget that reports
            // danger makes the result false; no hits, or hits without such a target, give true.
            RaycastHit[] safePlaceCast = Physics.SphereCastAll(Player.CachedTransform.position, 7, Vector3.up, 15f, -5, QueryTriggerInteraction.Ignore);
            if (safePlaceCast != null && safePlaceCast.Length > 0) {
                for (int i = 0; i < safePlaceCast.Length; i++) {
                    ImTarget imTarget = safePlaceCast[i].transform.GetComponent<ImTarget>();
                    if (imTarget != null && imTarget.IsDangerForPlayer()) {
                        return false;
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// Ticks the sub-managers that need per-frame work with one shared deltaTime; each is
        /// null-checked because it exists only after a level created it for matching content.
        /// </summary>
        private void Update() {
            float deltaTime = Time.deltaTime;
            if (WorldEnvironmentController != null) {
                WorldEnvironmentController.ManualUpdate(deltaTime);
            }
            if (TerrainResourcesManager != null) {
                TerrainResourcesManager.ManualUpdate(deltaTime);
            }
            if (UnderfootResourcesSpawnController != null) {
                UnderfootResourcesSpawnController.ManualUpdate(deltaTime);
            }
            if (EnvironmentDirector != null) {
                EnvironmentDirector.ManualUpdate(deltaTime);
            }
            if (LocationsManager != null) {
                LocationsManager.ManualUpdate(deltaTime);
            }
        }
    }
}
