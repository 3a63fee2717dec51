using System.Linq;
using Controllers.World;
using Controllers.World.Boats;
using Controllers.World.Technics;
using Models.Interactive.Interfaces;
using UnityEngine;

namespace Controllers.Characters.PlayerControllers
{
    /// <summary>
    /// What the player does with the world within reach: uses objects, gets in and out of vehicles and picks up
    /// items from the ground.
    /// </summary>
    public class PlayerWorldInteractionController : MonoBehaviour
    {
        public const float Reach = 3f;

        public SceneCarViewController CarViewController { get; set; }

        public SceneBoatViewController SceneBoatViewController { get; set; }

        public bool UseButtonState { get; private set; }

        /// <summary>
        /// Pressed, it uses the nearest usable object within reach.
        /// </summary>
        public void ChangeUseButtonState(bool state)
        {
            UseButtonState = state;
            var nearest = Object.FindObjectsOfType<IBaseInteractive>().OrderBy(i => Distance((Component)i)).FirstOrDefault();
            if (state && nearest != null && Distance((Component)nearest) <= Reach)
            {
                nearest.Use(GetComponent<PlayerViewController>());
            }
        }

        public void ExitCar()
        {
            CarViewController.PlayerExit();
            CarViewController = null;
            GetComponent<PlayerViewController>().GlobalPlayer.PlayerStatsController.IsInsideVehicle = false;
        }

        public void ExitBoat()
        {
            SceneBoatViewController.PlayerExit();
            SceneBoatViewController = null;
            GetComponent<PlayerViewController>().GlobalPlayer.PlayerStatsController.IsInsideVehicle = false;
        }

        /// <summary>
        /// The nearest item on the ground within reach goes into the inventory; what finds no room stays there.
        /// </summary>
        public void GetItemFromGroundButtonClicked()
        {
            var itemCreation = GameManager.Instance.DataManager.MainGameLogic.LevelManager.ItemCreationManager;
            GroundItem nearest = itemCreation.GroundItems.OrderBy(Distance).FirstOrDefault();
            if (nearest == null || Distance(nearest) > Reach)
            {
                return;
            }
            var inventory = GetComponent<PlayerViewController>().GlobalPlayer.Inventory;
            nearest.ItemHolder.Amount = inventory.AddItem(nearest.ItemHolder.Item, nearest.ItemHolder.Amount);
            if (nearest.ItemHolder.Amount == 0)
            {
                itemCreation.RemoveItem(nearest);
            }
        }

        private float Distance(Component other)
        {
            return Vector3.Distance(transform.position, other.transform.position);
        }
    }
}
