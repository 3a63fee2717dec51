using Controllers.GameScenesManagement;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// The level's terrain resources and animals, kept by their spawn-zone aggregators.
    /// </summary>
    public class TerrainResourcesManager : MonoBehaviour
    {
        public ResourceSpawnZonesAgregator ResourceSpawnZonesAgregator { get; } = new ResourceSpawnZonesAgregator();

        public BasicLifeFormsSpawnZonesAgregator BasicLifeFormsSpawnZonesAgregator { get; } = new BasicLifeFormsSpawnZonesAgregator();

        public void Initialize(GameSceneData levelData)
        {
        }

        public void SetModel(SceneSaveModel sceneSaveModel)
        {
            ResourceSpawnZonesAgregator.SetSaveModels(sceneSaveModel.ResourceSpawnZoneSaveModels);
            BasicLifeFormsSpawnZonesAgregator.SetSaveModels(sceneSaveModel.AnimalSpawnZoneSaveModels);
        }

        public void SetNewGameSettings()
        {
        }

        public void ManualUpdate(float deltaTime)
        {
        }

        public void ManualDestroy()
        {
            Destroy(gameObject);
        }
    }
}
