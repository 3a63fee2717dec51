namespace Models.SaveModels
{
    /// <summary>
    /// A location of the level and whether the player has been there.
    /// </summary>
    public class LocationSaveModel
    {
        public string LocationId;
        public bool IsVisited;
    }
}
