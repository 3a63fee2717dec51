namespace Models.SaveModels
{
    /// <summary>
    /// The global world: the scene the player is in and whether the player sits in a vehicle there.
    /// </summary>
    public class GlobalWorldSaveModel
    {
        public string PlayerSceneName;
        public bool IsInsideVehicle;
    }
}
