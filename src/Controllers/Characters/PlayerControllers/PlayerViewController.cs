using System.Collections.Generic;
using System.Linq;
using Controllers.Map;
using Controllers.PlayerControls;
using Controllers.World.Base;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.Characters.PlayerControllers
{
    /// <summary>
    /// The player in a level, the view of the global player, with its controllers on the same object. A hit takes
    /// his health; at none left he dies.
    /// </summary>
    public class PlayerViewController : MonoBehaviour, IHitable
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

        public void Hit(HitMessage message)
        {
            GlobalPlayer.PlayerStatsController.Health -= (message.Item.WeaponProperties?.Damage ?? 1f) * message.DamageCoeff;
            if (!IsAlive())
            {
                Die();
            }
        }

        public bool IsAlive() => GlobalPlayer.PlayerStatsController.Health > 0f;

        /// <summary>
        /// What he carried stays where he fell as a backpack; he appears again at the level's respawn place with
        /// full health, and the after-death dialog opens.
        /// </summary>
        private void Die()
        {
            var levelManager = GameManager.Instance.DataManager.MainGameLogic.LevelManager;
            var items = GlobalPlayer.Inventory.GetModel().Append(GlobalPlayer.EquippedWeapon?.GetModel()).Where(item => item?.Amount > 0).ToList();
            if (items.Count > 0)
            {
                Vector3 place = CachedTransform.position;
                var backpack = new GlobalBackpackController(new BackpackSaveModel
                    { SceneName = levelManager.SelectedScene.SceneName, Position = new[] { place.x, place.y, place.z }, Items = items });
                GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController.Backpacks.Add(backpack);
                levelManager.PlayerBagSpawnController.SpawnBagView(backpack);
            }
            GlobalPlayer.Inventory.SetModel(new List<ItemHolderSaveModel>());
            PlayerEquipmentController.AttackStopped();
            PlayerEquipmentController.Equip(null);
            GlobalPlayer.PlayerStatsController.Health = PlayerStatsController.MaxHealth;
            CachedTransform.position = levelManager.GetDefaultSpawnPositionOnCurrentScene();
            GameManager.Instance.DisplayManager.ShowDialogView("AfterDeathDialog");
        }

        public void ManualDestroy()
        {
            Destroy(gameObject);
        }
    }
}
