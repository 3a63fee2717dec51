/*
 * Holds the world state that outlives scenes: the player controller with stats, skills, inventory,
 * inbox and equipped weapon, the backpacks, the boat, the vehicle states and the name of the
 * player's scene. Initialize has to run first, since LoadWorldState and GetModel both use
 * PlayerController. LoadWorldState copies a save into these objects and the coins into the shop's
 * money, then loads the player's scene; GetModel builds the same shape back after the level's
 * vehicle spawner writes current positions into the shared vehicle states.
 */
using System.Collections.Generic;
using System.Linq;
using Controllers.InventoryData;
using Controllers.GameScenesManagement;
using Controllers.GlobalMapViewScripts;
using Controllers.Map;
using static Controllers.MainManagers.ModelsManager;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.World.GlobalWorldScripts
{
    /// <summary>
    /// The global world: the global player and where the player is, saved in the same file as the levels.
    /// </summary>
    public class GlobalWorldController : MonoBehaviour
    {
        /// <summary>
        /// Created in Initialize; null before it.
        /// </summary>
        public PlayerController PlayerController { get; private set; }

        public GlobalMapView GlobalMapView { get; private set; }

        /// <summary>
        /// Each entry wraps one saved backpack model, and GetModel saves their Model objects back.
        /// </summary>
        public List<GlobalBackpackController> Backpacks { get; private set; } = new List<GlobalBackpackController>();

        public GlobalBoatController Boat { get; } = new GlobalBoatController();

        /// <summary>
        /// The same list instance moves between save and game: LoadWorldState takes the save's
        /// list, SceneVehiclesSpawnController adds new states to it, and GetModel returns it.
        /// </summary>
        public List<VehicleSaveModel> Vehicles { get; private set; } = new List<VehicleSaveModel>();

        /// <summary>
        /// Null until a save is loaded or GetModel records a scene; GetPlayerPlaceOnGlobalMap then
        /// falls back to the first game level.
        /// </summary>
        private string _playerSceneName;

        public void Initialize()
        {
            PlayerController = new PlayerController();
            // Added as a component here, so the map view lives on this object.
            GlobalMapView = gameObject.AddComponent<GlobalMapView>();
        }

        /// <summary>
        /// Restores the global world from the save, then loads the scene the player is in.
        /// </summary>
        public void LoadWorldState(SaveModel saveModel)
        {
            _playerSceneName = saveModel.GlobalWorld.PlayerSceneName;
            PlayerController.PlayerStatsController.IsInsideVehicle = saveModel.GlobalWorld.IsInsideVehicle;
            PlayerController.PlayerStatsController.Health = saveModel.GlobalWorld.Health;
            PlayerController.PlayerSkillsController.PlayerLevel = saveModel.GlobalWorld.PlayerLevel;
            PlayerController.PlayerSkillsController.Experience = saveModel.GlobalWorld.Experience;
            PlayerController.PlayerSkillsController.Points = saveModel.GlobalWorld.Points;
            // SetModel fills the existing inventories; the equipped weapon is rebuilt from its
            // model by Inventory.LoadHolder.
            PlayerController.Inventory.SetModel(saveModel.GlobalWorld.Inventory);
            PlayerController.InboxController.Inventory.SetModel(saveModel.GlobalWorld.Inbox);
            PlayerController.EquippedWeapon = Inventory.LoadHolder(saveModel.GlobalWorld.EquippedWeapon);
            Backpacks = saveModel.GlobalWorld.Backpacks.Select(model => new GlobalBackpackController(model)).ToList();
            Boat.SetModel(saveModel.GlobalWorld.Boat);
            Vehicles = saveModel.GlobalWorld.Vehicles;
            // Coins belong to ShopManager but are stored with the world.
            GameManager.Instance.DataManager.ShopManager.GameMoney.Coins = saveModel.GlobalWorld.Coins;
            // Called last so the scene loads with the restored state in place.
            GameManager.Instance.DataManager.MainGameLogic.LoadCurrentPlayerScene();
        }

        /// <summary>
        /// The saved scene, or the first game level for a new game.
        /// </summary>
        public GameSceneData GetPlayerPlaceOnGlobalMap()
        {
            // A stored name missing from ScenesData also falls back; First throws if no scene is a
            // GameLevel.
            return _playerSceneName != null && ModelsData.ScenesData.ContainsKey(_playerSceneName)
                ? ModelsData.ScenesData[_playerSceneName]
                : ModelsData.ScenesData.Values.First(scene => scene.SceneType == GameSceneType.GameLevel);
        }

        /// <summary>
        /// The player is where the last scene was loaded, unless that was the loading scene.
        /// </summary>
        public GlobalWorldSaveModel GetModel()
        {
            var gameLogic = GameManager.Instance.DataManager.MainGameLogic;
            GameSceneData currentScene = gameLogic.GameScenesManager.CurrentSceneData;
            if (gameLogic.LevelManager.VehicleSpawnController != null)
            {
                // Runs first so Vehicles holds current positions when it goes into the model.
                gameLogic.LevelManager.VehicleSpawnController.StoreStates();
            }
            // When saving from the loading scene, the last real scene name is kept, so a reload
            // does not land on the loading screen.
            if (currentScene.SceneType != GameSceneType.Loading)
            {
                _playerSceneName = currentScene.SceneName;
            }
            // A null EquippedWeapon is saved as null.
            return new GlobalWorldSaveModel
            {
                PlayerSceneName = _playerSceneName,
                IsInsideVehicle = PlayerController.PlayerStatsController.IsInsideVehicle,
                Health = PlayerController.PlayerStatsController.Health,
                PlayerLevel = PlayerController.PlayerSkillsController.PlayerLevel,
                Experience = PlayerController.PlayerSkillsController.Experience,
                Points = PlayerController.PlayerSkillsController.Points,
                Inventory = PlayerController.Inventory.GetModel(),
                Inbox = PlayerController.InboxController.Inventory.GetModel(),
                EquippedWeapon = PlayerController.EquippedWeapon?.GetModel(),
                Backpacks = Backpacks.Select(backpack => backpack.Model).ToList(),
                Boat = Boat.GetModel(),
                Vehicles = Vehicles,
                Coins = GameManager.Instance.DataManager.ShopManager.GameMoney.Coins
            };
        }
    }
}
