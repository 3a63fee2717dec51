namespace Models.SaveModels
{
    /// <summary>
    /// An animal spawn zone of the level.
    /// </summary>
    public class AnimalSpawnZoneSaveModel : SpawnZoneSaveModel
    {
    }
}
