using System.Collections.Generic;
using UnityEngine;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// A spawn zone as the level's data declares it: the prefab it spawns, where, and the respawn time.
    /// </summary>
    public class SpawnZoneData
    {
        public string ZoneId;
        public string Prefab;
        public List<Vector3> Positions = new List<Vector3>();
        public float RespawnTime;
    }
}
