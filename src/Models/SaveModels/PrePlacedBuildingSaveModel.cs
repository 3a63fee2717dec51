namespace Models.SaveModels
{
    /// <summary>
    /// A building placed with the level, and whether it has been destroyed.
    /// </summary>
    public class PrePlacedBuildingSaveModel
    {
        public string BuildingId;
        public bool IsDestroyed;
    }
}
