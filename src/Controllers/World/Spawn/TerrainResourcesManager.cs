/*
 * Holds two spawn-zone aggregators, one for resource zones and one for animal zones. Both are
 * built from the level's Terrain content, with the level's object pool and this object's transform
 * as the parent of the spawned objects. Each lifecycle call is passed to both aggregators,
 * resources first: save restore, new game, per-frame update and teardown.
 */
using Controllers.GameScenesManagement;
using Models.Enums;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// The level's terrain resources and animals, kept by their spawn-zone aggregators from the level's Terrain
    /// content.
    /// </summary>
    public class TerrainResourcesManager : MonoBehaviour
    {
        public ResourceSpawnZonesAgregator ResourceSpawnZonesAgregator { get; } = new ResourceSpawnZonesAgregator();

        public BasicLifeFormsSpawnZonesAgregator BasicLifeFormsSpawnZonesAgregator { get; } = new BasicLifeFormsSpawnZonesAgregator();

        public void Initialize(GameSceneData levelData)
        {
            // Initialize must run before SetModel or SetNewGameSettings, because both only touch
            // the zones created here.
            LevelContent terrain = levelData.GetLevelContent(LevelContentType.Terrain);
            var pool = GameManager.Instance.DataManager.MainGameLogic.LevelManager.ObjectPoolController;
            ResourceSpawnZonesAgregator.Initialize(terrain.ResourceZones, pool, transform);
            BasicLifeFormsSpawnZonesAgregator.Initialize(terrain.AnimalZones, pool, transform);
        }

        public void SetModel(SceneSaveModel sceneSaveModel)
        {
            ResourceSpawnZonesAgregator.SetSaveModels(sceneSaveModel.ResourceSpawnZoneSaveModels);
            // Animal counts come from their own save list, kept apart from the resource counts.
            BasicLifeFormsSpawnZonesAgregator.SetSaveModels(sceneSaveModel.AnimalSpawnZoneSaveModels);
        }

        public void SetNewGameSettings()
        {
            ResourceSpawnZonesAgregator.SetNewGameSettings();
            BasicLifeFormsSpawnZonesAgregator.SetNewGameSettings();
        }

        public void ManualUpdate(float deltaTime)
        {
            ResourceSpawnZonesAgregator.ManualUpdate(deltaTime);
            BasicLifeFormsSpawnZonesAgregator.ManualUpdate(deltaTime);
        }

        /// <summary>
        /// The zones give their objects back to the pool before the manager goes.
        /// </summary>
        public void ManualDestroy()
        {
            // The objects were pulled with this transform as their parent, so they go back to the
            // pool before this object is destroyed.
            ResourceSpawnZonesAgregator.ReleaseAll();
            BasicLifeFormsSpawnZonesAgregator.ReleaseAll();
            Destroy(gameObject);
        }
    }
}
