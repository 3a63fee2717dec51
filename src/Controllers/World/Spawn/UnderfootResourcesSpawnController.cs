/*
 * Runs a countdown driven by ManualUpdate. Each time it reaches zero, it restarts at SpawnPeriod
 * and drops one stone two world units to the right of the player. The remaining time is the only
 * state, and it goes through the scene save so the countdown survives a reload.
 */
using System.Collections.Generic;
using Controllers.GameScenesManagement;
using Controllers.World.Base;
using Models;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// Counts down to the next time a small resource, a stone, appears on the ground next to the player, and
    /// starts the count again.
    /// </summary>
    public class UnderfootResourcesSpawnController : MonoBehaviour
    {
        public const float SpawnPeriod = 60f;

        /// <summary>
        /// Starts at a full period, so a new game drops its first stone after 60 s of updates.
        /// </summary>
        private float _timeToNextSpawn = SpawnPeriod;

        public void Initialize(GameSceneData levelData)
        {
        }

        public void ManualUpdate(float deltaTime)
        {
            _timeToNextSpawn -= deltaTime;
            if (_timeToNextSpawn <= 0f)
            {
                // Resetting to the full period drops any overshoot. With 0.5 s left and a 2 s
                // frame, the next stone still comes 60 s later, not 58.5 s later.
                _timeToNextSpawn = SpawnPeriod;
                var level = GameManager.Instance.DataManager.MainGameLogic.LevelManager;
                level.ItemCreationManager.DropItems(new List<ItemHolder> { new ItemHolder(FactoryManager.ItemBasePool.GetItem("stone"), 1) },
                    level.Player.CachedTransform.position + Vector3.right * 2f);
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
