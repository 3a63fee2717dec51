using Controllers.GameScenesManagement;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// Counts down to the next time small resources appear around the player, and starts the count again.
    /// </summary>
    public class UnderfootResourcesSpawnController : MonoBehaviour
    {
        public const float SpawnPeriod = 60f;

        private float _timeToNextSpawn = SpawnPeriod;

        public void Initialize(GameSceneData levelData)
        {
        }

        public void ManualUpdate(float deltaTime)
        {
            _timeToNextSpawn -= deltaTime;
            if (_timeToNextSpawn <= 0f)
            {
                _timeToNextSpawn = SpawnPeriod;
            }
        }

        public UnderfootResourcesSpawnSaveModel GetSaveModel()
        {
            return new UnderfootResourcesSpawnSaveModel { TimeToNextSpawn = _timeToNextSpawn };
        }

        public void RestoreFromModel(SceneSaveModel sceneSaveModel)
        {
            _timeToNextSpawn = sceneSaveModel.UnderfootResourcesSpawnSaveModel.TimeToNextSpawn;
        }

        public void ManualDestroy()
        {
            Destroy(gameObject);
        }
    }
}
