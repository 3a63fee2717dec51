using System.Collections.Generic;

namespace Models.SaveModels
{
    /// <summary>
    /// The global world: the scene the player is in, whether the player sits in a vehicle there, and the player's
    /// health, level, experience, points, inventory, inbox, equipped weapon (a new game's axe), coins, the backpacks
    /// left in scenes, the boat and the scenes' vehicles.
    /// </summary>
    public class GlobalWorldSaveModel
    {
        public string PlayerSceneName;
        public bool IsInsideVehicle;
        public float Health = Controllers.Characters.PlayerControllers.PlayerStatsController.MaxHealth;
        public int PlayerLevel = 1;
        public int Experience;
        public int Points;
        public List<ItemHolderSaveModel> Inventory = new List<ItemHolderSaveModel>();
        public List<ItemHolderSaveModel> Inbox = new List<ItemHolderSaveModel>();
        public ItemHolderSaveModel EquippedWeapon = new ItemHolderSaveModel { ItemName = "axe", Amount = 1, Condition = 1f };
        public List<BackpackSaveModel> Backpacks = new List<BackpackSaveModel>();
        public BoatSaveModel Boat = new BoatSaveModel();
        public List<VehicleSaveModel> Vehicles = new List<VehicleSaveModel>();
        public int Coins;
    }
}
