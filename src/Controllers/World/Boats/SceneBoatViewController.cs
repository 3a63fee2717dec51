/*
 * Drives the scene boat; its fuel and engine live in the global world's GlobalBoatController. Use
 * calls PlayerEnter, which records the player, marks him inside a vehicle and opens the control
 * panel, the boat panel and an inventory panel with the fuel and repair-parts slots. PlayerExit
 * closes them and sets the player down behind the boat. Update moves the boat only while a player
 * is aboard and the tank holds fuel, steering and pushing it from DrivingControls and carrying the
 * player along.
 */
using Controllers.Characters.PlayerControllers;
using Controllers.Map;
using Controllers.World.Technics.TransportCustomization;
using Models.Interactive.Interfaces;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.World.Boats
{
    /// <summary>
    /// The boat in the scene, the view of the global world's boat. With the player in it, it sails every frame
    /// from its controls and burns a unit of fuel from its tank every DistancePerFuelUnit.
    /// </summary>
    public class SceneBoatViewController : MonoBehaviour, IBaseInteractive
    {
        /// <summary>
        /// Units per second at full acceleration; speed is AccelerationValue times this.
        /// </summary>
        public const float MaxSpeed = 12f;
        /// <summary>
        /// Degrees per second at full steering and full acceleration, so a boat with zero
        /// acceleration cannot turn.
        /// </summary>
        public const float TurnRate = 60f;
        public const float DistancePerFuelUnit = 50f;

        public BoatDrivingControls DrivingControls { get; } = new BoatDrivingControls();

        public VehicleSaveModel State { get; set; } = new VehicleSaveModel();

        private PlayerViewController _player;
        private UI.UiBaseControllers.UiBasePanelView _boatPanel;
        /// <summary>
        /// Distance sailed since the last unit of fuel was burnt.
        /// </summary>
        private float _distanceOnFuelUnit;

        private GlobalBoatController Boat => GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController.Boat;

        public bool Use(PlayerViewController pvc = null)
        {
            PlayerEnter();
            return true;
        }

        /// <summary>
        /// The player takes the helm and the boat panel opens with the boat, his inventory beside it.
        /// </summary>
        public void PlayerEnter()
        {
            _player = GameManager.Instance.DataManager.MainGameLogic.LevelManager.Player;
            _player.WorldInteractionController.SceneBoatViewController = this;
            _player.GlobalPlayer.PlayerStatsController.IsInsideVehicle = true;
            _player.PlayerUiController.GameScreenView.BoatControlPanel.Show();
            _boatPanel = GameManager.Instance.DisplayManager.ShowPanelView("BoatPanel", new System.Collections.Generic.Dictionary<string, object> { { "model", Boat } }, true);
            _player.PlayerUiController.GameScreenView.PlayerInventoryInteractionPanel.ShowWithObject(_boatPanel,
                new InventoryData.Inventory(Boat.GasTank.FuelSlot, Boat.BoatEngine.RepairPartsSlot));
        }

        public void PlayerExit()
        {
            _player.PlayerUiController.GameScreenView.BoatControlPanel.Hide();
            if (_boatPanel != null)
            {
                _boatPanel.Close();
            }
            // 2.5 units behind the boat, along its negative forward.
            _player.CachedTransform.position = transform.position + transform.forward * -2.5f;
            _player = null;
            // Reset so the next PlayerEnter starts with the throttle at 0.
            DrivingControls.AccelerationValue = 0f;
        }

        /// <summary>
        /// Rights the boat: only its heading is kept.
        /// </summary>
        public void RotateToNormalPosition()
        {
            transform.localEulerAngles = new Vector3(0f, transform.localEulerAngles.y, 0f);
        }

        private void Update()
        {
            // A fuel amount of 0 or less stops all movement, turning included.
            if (_player == null || Boat.GasTank.FuelSlot.HasItemAmount(GlobalBoatController.FuelItemName) <= 0)
            {
                return;
            }
            float speed = DrivingControls.AccelerationValue * MaxSpeed;
            Vector3 angles = transform.localEulerAngles;
            // For example, steering 1, acceleration 0.5 and a 1/60 s frame give 1 × 0.5 × 60 ×
            // 1/60 = 0.5 degrees this frame.
            angles.y += DrivingControls.SteeringValue * DrivingControls.AccelerationValue * TurnRate * Time.deltaTime;
            transform.localEulerAngles = angles;
            transform.position += transform.forward * speed * Time.deltaTime;
            _player.CachedTransform.position = transform.position;
            // Abs makes a negative speed count distance too. At 12 units/s a unit lasts about 50 /
            // 12 ≈ 4.2 s; a frame that brings the total to 51 burns one unit and keeps the
            // leftover 1.
            if ((_distanceOnFuelUnit += Mathf.Abs(speed) * Time.deltaTime) >= DistancePerFuelUnit)
            {
                _distanceOnFuelUnit -= DistancePerFuelUnit;
                Boat.GasTank.FuelSlot.ChangeAmount(-1);
            }
        }
    }
}
