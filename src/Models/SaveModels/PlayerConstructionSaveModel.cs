namespace Models.SaveModels
{
    /// <summary>
    /// A construction the player has built: its name and position.
    /// </summary>
    public class PlayerConstructionSaveModel
    {
        public string ConstructionName;
        public float[] Position;
    }
}
