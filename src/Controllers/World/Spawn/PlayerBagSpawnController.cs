using UnityEngine;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// Shows the player's backpacks that lie in the loaded scene.
    /// </summary>
    public class PlayerBagSpawnController : MonoBehaviour
    {
        public void Initialize()
        {
        }

        public void SpawnBagViewsOnSceneLoading()
        {
        }

        public void ManualDestroy()
        {
            Destroy(gameObject);
        }
    }
}
