namespace Models.SaveModels
{
    /// <summary>
    /// A resource spawn zone of the level.
    /// </summary>
    public class ResourceSpawnZoneSaveModel : SpawnZoneSaveModel
    {
    }
}
