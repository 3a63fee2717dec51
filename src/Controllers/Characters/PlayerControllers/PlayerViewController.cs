using Controllers.Map;
using Controllers.PlayerControls;
using UnityEngine;

namespace Controllers.Characters.PlayerControllers
{
    /// <summary>
    /// The player in a level, the view of the global player, with its controllers on the same object.
    /// </summary>
    public class PlayerViewController : MonoBehaviour
    {
        public Transform CachedTransform { get; private set; }

        public PlayerController GlobalPlayer { get; private set; }

        public PlayerMovementController PlayerMovementController { get; private set; }

        public PlayerWorldInteractionController WorldInteractionController { get; private set; }

        public PlayerEquipmentController PlayerEquipmentController { get; private set; }

        public PlayerUiController PlayerUiController { get; private set; }

        public PlayerCameraFxController PlayerCameraFxController { get; private set; }

        public InputController InputController { get; private set; }

        /// <summary>
        /// Set while an attack or a reload runs.
        /// </summary>
        public PlayerAction? CurrentPlayerAction { get; set; }

        /// <summary>
        /// The player appears where the save has him in the scene being loaded, else at its respawn position. The
        /// input comes last: its commands read the level's Player, which is set by then.
        /// </summary>
        public void Initialize()
        {
            var gameLogic = GameManager.Instance.DataManager.MainGameLogic;
            CachedTransform = transform;
            GlobalPlayer = gameLogic.GlobalWorldController.PlayerController;
            float[] place = gameLogic.SaveLoadManager.GetCurrentSaveModel().AllScenesSaveModel.ScenesData
                .TryGetValue(gameLogic.GameScenesManager.CurrentSceneData.SceneName, out var scene) ? scene.PlayerPosition : null;
            CachedTransform.position = place != null ? new Vector3(place[0], place[1], place[2]) : gameLogic.GameScenesManager.CurrentSceneData.RespawnPosition;

            PlayerMovementController = GetComponent<PlayerMovementController>();
            WorldInteractionController = GetComponent<PlayerWorldInteractionController>();
            PlayerEquipmentController = GetComponent<PlayerEquipmentController>();
            PlayerUiController = GetComponent<PlayerUiController>();
            PlayerCameraFxController = GetComponent<PlayerCameraFxController>();
            PlayerEquipmentController.Initialize(this);
            InputController = new InputController();
        }

        private void Update()
        {
            InputController?.ManualUpdate(Time.deltaTime);
        }

        public void ManualDestroy()
        {
            Destroy(gameObject);
        }
    }
}
