using Controllers.Map;
using UnityEngine;

namespace Controllers.Characters.PlayerControllers
{
    /// <summary>
    /// The player in a level, the view of the global player.
    /// </summary>
    public class PlayerViewController : MonoBehaviour
    {
        public Transform CachedTransform { get; private set; }

        public PlayerController GlobalPlayer { get; private set; }

        /// <summary>
        /// The player appears at the respawn position of the scene being loaded.
        /// </summary>
        public void Initialize()
        {
            var gameLogic = GameManager.Instance.DataManager.MainGameLogic;
            CachedTransform = transform;
            GlobalPlayer = gameLogic.GlobalWorldController.PlayerController;
            CachedTransform.position = gameLogic.GameScenesManager.CurrentSceneData.RespawnPosition;
        }

        public void ManualDestroy()
        {
            Destroy(gameObject);
        }
    }
}
