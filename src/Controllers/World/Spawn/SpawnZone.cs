using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// One object at each of the zone's positions, taken from the object pool. A depleted object goes back to
    /// the pool and its position counts down the respawn time; the counts are the zone's saved state.
    /// </summary>
    public class SpawnZone
    {
        public SpawnZoneData Data { get; }

        private readonly ObjectPoolController _pool;
        private readonly Transform _parent;
        private readonly SpawnedHitableProducer[] _objects;
        private List<float> _respawnTimers;

        public SpawnZone(SpawnZoneData data, ObjectPoolController pool, Transform parent)
        {
            Data = data;
            _pool = pool;
            _parent = parent;
            _objects = new SpawnedHitableProducer[data.Positions.Count];
            _respawnTimers = data.Positions.Select(p => 0f).ToList();
        }

        public IEnumerable<SpawnedHitableProducer> Objects => _objects.Where(o => o != null);

        public List<float> RespawnTimers => _respawnTimers;

        /// <summary>
        /// Positions whose count has run out, or that the saved counts do not cover, get their object at once.
        /// </summary>
        public void SetRespawnTimers(List<float> respawnTimers)
        {
            _respawnTimers = Data.Positions.Select((p, i) => i < respawnTimers.Count ? respawnTimers[i] : 0f).ToList();
            ManualUpdate(0f);
        }

        public void ManualUpdate(float deltaTime)
        {
            for (int i = 0; i < _objects.Length; i++)
            {
                if (_objects[i] == null && (_respawnTimers[i] -= deltaTime) <= 0f)
                {
                    _respawnTimers[i] = 0f;
                    Spawn(i);
                }
            }
        }

        public void ReleaseAll()
        {
            for (int i = 0; i < _objects.Length; i++)
            {
                if (_objects[i] != null)
                {
                    _pool.Push(Data.Prefab, _objects[i].gameObject);
                    _objects[i] = null;
                }
            }
        }

        private void Spawn(int index)
        {
            var spawned = _pool.Pull(Data.Prefab, _parent).GetComponent<SpawnedHitableProducer>();
            spawned.transform.position = Data.Positions[index];
            spawned.OnDepleted = () =>
            {
                _pool.Push(Data.Prefab, spawned.gameObject);
                _objects[index] = null;
                _respawnTimers[index] = Data.RespawnTime;
            };
            _objects[index] = spawned;
        }
    }
}
