using Models.SaveModels;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// The level's resource spawn zones.
    /// </summary>
    public class ResourceSpawnZonesAgregator : SpawnZonesAgregator<ResourceSpawnZoneSaveModel>
    {
    }
}
