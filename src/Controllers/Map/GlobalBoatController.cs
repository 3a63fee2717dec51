using Controllers.InventoryData;
using Controllers.World.Base;
using Models;
using Models.SaveModels;

namespace Controllers.Map
{
    /// <summary>
    /// The player's boat in the global world: its engine and its gas tank, saved with the global world.
    /// </summary>
    public class GlobalBoatController
    {
        public const string FuelItemName = "gasoline_cell";
        public const string RepairItemName = "engine_parts";

        public bool Initialized { get; private set; }

        public BoatEngine BoatEngine { get; } = new BoatEngine();

        public GasTank GasTank { get; } = new GasTank();

        public void SetModel(BoatSaveModel model)
        {
            BoatEngine.EngineCondition = model.EngineCondition;
            GasTank.FuelSlot.SetItemHolder(Inventory.LoadHolder(model.Fuel) ?? ItemHolder.ItemHolderNull);
            BoatEngine.RepairPartsSlot.SetItemHolder(Inventory.LoadHolder(model.RepairParts) ?? ItemHolder.ItemHolderNull);
            Initialized = true;
        }

        public BoatSaveModel GetModel()
        {
            return new BoatSaveModel
            {
                EngineCondition = BoatEngine.EngineCondition,
                Fuel = GasTank.FuelSlot.ItemHolder.GetModel(),
                RepairParts = BoatEngine.RepairPartsSlot.ItemHolder.GetModel()
            };
        }
    }

    /// <summary>
    /// The engine's condition in percent; each repair part from its slot mends 25.
    /// </summary>
    public class BoatEngine
    {
        public ItemHolderSlot RepairPartsSlot { get; } = new ItemHolderSlot(GlobalBoatController.RepairItemName);

        public float EngineCondition { get; set; } = 100f;

        public void Repair()
        {
            if (EngineCondition < 100f && RepairPartsSlot.HasItemAmount(GlobalBoatController.RepairItemName) > 0)
            {
                RepairPartsSlot.ChangeAmount(-1);
                EngineCondition = System.Math.Min(100f, EngineCondition + 25f);
            }
        }
    }

    /// <summary>
    /// The tank holds gasoline in its slot, up to a full stack.
    /// </summary>
    public class GasTank
    {
        public ItemHolderSlot FuelSlot { get; } = new ItemHolderSlot(GlobalBoatController.FuelItemName);

        /// <summary>
        /// The part of a full stack in the tank, 0..1.
        /// </summary>
        public float GetFillPercent()
        {
            return FuelSlot.HasItemAmount(GlobalBoatController.FuelItemName) /
                   (float)FactoryManager.ItemBasePool.GetItem(GlobalBoatController.FuelItemName).BaseProperties.MaxInSlot;
        }
    }
}
