using UnityEngine;

namespace Controllers.World
{
    /// <summary>
    /// Puts items on the ground of the level.
    /// </summary>
    public class ItemCreationManager : MonoBehaviour
    {
        public void Initialize()
        {
        }

        public void ManualDestroy()
        {
            Destroy(gameObject);
        }
    }
}
