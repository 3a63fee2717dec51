using UnityEngine;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// A vehicle as the level's Transport content declares it.
    /// </summary>
    public class VehicleData
    {
        public string VehicleId;
        public string Prefab;
        public Vector3 Position;
    }
}
