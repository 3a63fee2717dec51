/*
 * Holds one scene's saved state as plain fields; the lists start empty, so a new scene save has
 * none of each kind.
 */
using System.Collections.Generic;

namespace Models.SaveModels
{
    /// <summary>
    /// One level's save: the player's place and a section for each of its managers.
    /// </summary>
    public class SceneSaveModel
    {
        public string SceneName;
        public float[] PlayerPosition;
        public List<PlayerConstructionSaveModel> PlayerConstructions = new List<PlayerConstructionSaveModel>();
        public List<PrePlacedBuildingSaveModel> PrePlacedBuildings = new List<PrePlacedBuildingSaveModel>();
        /// <summary>
        /// Each entry holds a zone's ZoneId and RespawnTimers from SpawnZoneSaveModel.
        /// </summary>
        public List<ResourceSpawnZoneSaveModel> ResourceSpawnZoneSaveModels = new List<ResourceSpawnZoneSaveModel>();
        public List<AnimalSpawnZoneSaveModel> AnimalSpawnZoneSaveModels = new List<AnimalSpawnZoneSaveModel>();
        /// <summary>
        /// Starts null, as does EnvironmentDirectorSaveModel below, unlike the lists.
        /// </summary>
        public UnderfootResourcesSpawnSaveModel UnderfootResourcesSpawnSaveModel;
        public EnvironmentDirectorSaveModel EnvironmentDirectorSaveModel;
        public List<LocationSaveModel> LocationSaveModels = new List<LocationSaveModel>();
    }
}
