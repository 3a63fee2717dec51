namespace Models.SaveModels
{
    /// <summary>
    /// The player's boat: engine condition in percent, the fuel in its tank and the parts in its repair slot. A
    /// new game's boat is worn and has some fuel.
    /// </summary>
    public class BoatSaveModel
    {
        public float EngineCondition = 60f;
        public ItemHolderSaveModel Fuel = new ItemHolderSaveModel { ItemName = Controllers.Map.GlobalBoatController.FuelItemName, Amount = 10, Condition = 1f };
        public ItemHolderSaveModel RepairParts;
    }
}
