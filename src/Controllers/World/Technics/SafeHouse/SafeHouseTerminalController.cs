using System.Collections.Generic;
using System.Linq;
using Controllers.Characters.PlayerControllers;
using Controllers.InventoryData;
using Models.Interactive.Interfaces;
using UnityEngine;

namespace Controllers.World.Technics.SafeHouse
{
    /// <summary>
    /// A safehouse terminal: for TeleportPrice fuel from its slot it moves the player to the terminal whose code
    /// is entered.
    /// </summary>
    public class SafeHouseTerminalController : MonoBehaviour, IBaseInteractive
    {
        public int Code;
        public int TeleportPrice = 5;

        private const string Fuel = "gasoline_cell";

        public string FuelItemName => Fuel;

        public ItemHolderSlot FuelSlot { get; } = new ItemHolderSlot(Fuel);

        /// <summary>
        /// False, and nothing taken, for a code no other terminal has or too little fuel.
        /// </summary>
        public bool TryTeleportPlayer(int code)
        {
            var target = FindObjectsOfType<SafeHouseTerminalController>().FirstOrDefault(t => t != this && t.Code == code);
            if (target == null || FuelSlot.HasItemAmount(FuelItemName) < TeleportPrice)
            {
                return false;
            }
            FuelSlot.ChangeAmount(-TeleportPrice);
            GameManager.Instance.DataManager.MainGameLogic.LevelManager.Player.CachedTransform.position = target.transform.position;
            return true;
        }

        public bool Use(PlayerViewController pvc = null)
        {
            var panel = GameManager.Instance.DisplayManager.ShowPanelView("SafehouseTerminalPanel", new Dictionary<string, object> { { "model", this } });
            pvc.PlayerUiController.GameScreenView.PlayerInventoryInteractionPanel.ShowWithObject(panel, new Inventory(FuelSlot));
            return true;
        }
    }
}
