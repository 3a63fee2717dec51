/*
 * Drives a car while a player is inside it. PlayerEnter links the player and shows the car
 * controls. Update then turns and moves the car from DrivingControls, burns fuel in proportion to
 * the distance covered and keeps the player at the car's position. PlayerExit puts the player
 * behind the car and zeroes the controls. Fuel and headlight live in State.
 */
using Controllers.Characters.PlayerControllers;
using Controllers.World.Technics.TransportCustomization;
using Models;
using Models.Interactive.Interfaces;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.World.Technics
{
    /// <summary>
    /// A car in the scene. With the player in it, it drives every frame from its controls and burns fuel while
    /// it moves; its fuel and headlight are its saved state.
    /// </summary>
    public class SceneCarViewController : MonoBehaviour, IBaseInteractive
    {
        public const float MaxSpeed = 20f;
        public const float TurnRate = 90f;
        /// <summary>
        /// Fuel used per unit of distance: at full throttle the car covers 20 units a second and
        /// burns 0.2 fuel a second.
        /// </summary>
        public const float FuelPerUnit = 0.01f;

        public Light Headlight;

        public CarDrivingControls DrivingControls { get; } = new CarDrivingControls();

        public VehicleSaveModel State { get; set; } = new VehicleSaveModel();

        private PlayerViewController _player;

        /// <summary>
        /// Tank capacity is the most gasoline cells one slot holds, read from the item data on each
        /// use.
        /// </summary>
        private static int TankCapacity => FactoryManager.ItemBasePool.GetItem("gasoline_cell").BaseProperties.MaxInSlot;

        public bool Use(PlayerViewController pvc = null)
        {
            PlayerEnter();
            return true;
        }

        /// <summary>
        /// The player takes the driver's seat and the game screen shows the car's buttons.
        /// </summary>
        public void PlayerEnter()
        {
            _player = GameManager.Instance.DataManager.MainGameLogic.LevelManager.Player;
            _player.WorldInteractionController.CarViewController = this;
            _player.GlobalPlayer.PlayerStatsController.IsInsideVehicle = true;
            _player.PlayerUiController.GameScreenView.CarControlPanel.Show();
            _player.PlayerUiController.GameScreenView.CarControlPanel.RefreshCarLightsButton();
        }

        public void PlayerExit()
        {
            _player.PlayerUiController.GameScreenView.CarControlPanel.Hide();
            _player.CachedTransform.position = transform.position + transform.forward * -2.5f;
            _player = null;
            // Zeroing the controls keeps old input from moving the car when a player next enters.
            DrivingControls.AccelModifier = DrivingControls.SteeringModifier = 0f;
        }

        public void SwitchHeadlight()
        {
            State.HeadlightOn = !State.HeadlightOn;
            Headlight.enabled = State.HeadlightOn;
        }

        public void ShowFuelDialog()
        {
            GameManager.Instance.DisplayManager.ShowDialogView("FuelCarDialog",
                new System.Collections.Generic.Dictionary<string, object> { { "carViewController", this } });
        }

        /// <summary>
        /// The whole units in the tank.
        /// </summary>
        public float GetApproxGasLevel()
        {
            return Mathf.FloorToInt(State.Fuel);
        }

        public void AddFuel(int amount)
        {
            // Fuel is capped at capacity. For example, with 8 in the tank and a capacity of 10,
            // adding 5 leaves 10.
            State.Fuel = Mathf.Min(State.Fuel + amount, TankCapacity);
        }

        private void Update()
        {
            Headlight.enabled = State.HeadlightOn;
            // With no driver or an empty tank the car stays still, but the headlight still follows
            // State.
            if (_player == null || State.Fuel <= 0f)
            {
                return;
            }
            float speed = Mathf.Clamp(DrivingControls.AccelModifier, -1f, 1f) * MaxSpeed;
            Vector3 angles = transform.localEulerAngles;
            // Turning scales with signed speed, so a stopped car does not turn and a reversing car
            // turns the other way. Full steer at half throttle gives 45 degrees a second.
            angles.y += Mathf.Clamp(DrivingControls.SteeringModifier, -1f, 1f) * TurnRate * Time.deltaTime * speed / MaxSpeed;
            transform.localEulerAngles = angles;
            transform.position += transform.forward * speed * Time.deltaTime;
            State.Fuel = Mathf.Max(0f, State.Fuel - Mathf.Abs(speed) * Time.deltaTime * FuelPerUnit);
            _player.CachedTransform.position = transform.position;
        }
    }
}
