namespace Models.SaveModels
{
    /// <summary>
    /// When the next small resources appear around the player.
    /// </summary>
    public class UnderfootResourcesSpawnSaveModel
    {
        public float TimeToNextSpawn;
    }
}
