using Models.SaveModels;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// The level's animal spawn zones.
    /// </summary>
    public class BasicLifeFormsSpawnZonesAgregator : SpawnZonesAgregator<AnimalSpawnZoneSaveModel>
    {
    }
}
