using System.Collections.Generic;
using Controllers.InventoryData;
using Models;
using UI.GameUi.HUD;
using UnityEngine;

namespace UI.GameUi.GameInventory
{
    /// <summary>
    /// The player's inventory beside the inbox, or beside a custom panel such as the equipment.
    /// </summary>
    public class PlayerInventoryInteractionPanel : GameScreenPanel
    {
        public GameObject CustomPanelRoot;

        public Inventory Inventory { get; private set; }

        public Inventory Inbox { get; private set; }

        public GameObject CustomPanel { get; private set; }

        public PlayerInventoryRightButtonBlockState RightButtonBlockState { get; private set; }

        public void ShowWithInbox()
        {
            ShowInventory(PlayerInventoryRightButtonBlockState.Inbox);
            Inbox = Player.InboxController.Inventory;
        }

        /// <summary>
        /// "custom_panel" names the view to show, "custom_view_data" its data, "panel_buttons_state" the block.
        /// </summary>
        public void ShowWithParams(Dictionary<string, object> showParams)
        {
            ShowInventory((PlayerInventoryRightButtonBlockState)showParams["panel_buttons_state"]);
            CustomPanel = Controllers.AssetResourcesManager.AddChildFromReference(CustomPanelRoot, (string)showParams["custom_panel"]);
            CustomPanel.GetComponentInChildren<UILabel>().text = Localization.Get(((CustomPanelView)showParams["custom_view_data"]).Title);
        }

        private Controllers.Map.PlayerController Player =>
            Controllers.GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController.PlayerController;

        private void ShowInventory(PlayerInventoryRightButtonBlockState state)
        {
            if (CustomPanel != null)
            {
                Destroy(CustomPanel);
            }
            Inventory = Player.Inventory;
            Inbox = null;
            RightButtonBlockState = state;
            Show();
        }
    }
}
