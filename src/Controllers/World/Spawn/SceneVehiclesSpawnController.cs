using System.Collections.Generic;
using UnityEngine;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// The vehicles of the loaded scene.
    /// </summary>
    public class SceneVehiclesSpawnController : MonoBehaviour
    {
        private readonly List<MonoBehaviour> _vehicles = new List<MonoBehaviour>();

        public void Initialize()
        {
        }

        public void SpawnVehiclesOnSceneLoading()
        {
        }

        /// <summary>
        /// Null when the scene has no vehicle.
        /// </summary>
        public MonoBehaviour FindNearestToPlayerVehicle(Vector3 playerPosition)
        {
            MonoBehaviour nearest = null;
            foreach (var vehicle in _vehicles)
            {
                if (nearest == null || Vector3.Distance(vehicle.transform.position, playerPosition) <
                    Vector3.Distance(nearest.transform.position, playerPosition))
                {
                    nearest = vehicle;
                }
            }
            return nearest;
        }

        public void ManualDestroy()
        {
            Destroy(gameObject);
        }
    }
}
