using System.Collections.Generic;
using Controllers.InventoryData;
using Controllers.World.Base;
using Models;
using UI.GameUi.HUD;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.GameUi.GameInventory
{
    /// <summary>
    /// The player's inventory beside the inbox, or beside a custom panel such as the equipment. A click on an
    /// inbox slot takes its items into the inventory; with the equipment beside it, a click on a weapon or a tool
    /// takes it in hand and puts the held one in its slot; beside an object's panel, a click puts the stack into
    /// the object's slots that take it, and the inventory closes with that panel.
    /// </summary>
    public class PlayerInventoryInteractionPanel : GameScreenPanel
    {
        public GameObject CustomPanelRoot;
        public InventorySlotsPanel InventorySlots;
        public InventorySlotsPanel InboxSlots;
        public GameObject CloseButton;

        public Inventory Inventory { get; private set; }

        public Inventory Inbox { get; private set; }

        public GameObject CustomPanel { get; private set; }

        private UiBaseView _objectPanel;
        private Inventory _objectInventory;

        public PlayerInventoryRightButtonBlockState RightButtonBlockState { get; private set; }

        private void Awake()
        {
            InventorySlots.OnSlotClicked = OnInventorySlotClicked;
            InboxSlots.OnSlotClicked = slot => Inventory.TakeFrom(slot);
            UIEventListener.Get(CloseButton).onClick = go => Hide();
        }

        public void ShowWithInbox()
        {
            ShowInventory(PlayerInventoryRightButtonBlockState.Inbox);
            Inbox = Player.InboxController.Inventory;
            Inbox.Slots.ForEach(slot => slot.ItemHolder.UpdateConditionByTimeDiff());
            InboxSlots.SetInventory(Inbox);
        }

        /// <summary>
        /// "custom_panel" names the view to show, "custom_view_data" its data, "panel_buttons_state" the block.
        /// </summary>
        public void ShowWithParams(Dictionary<string, object> showParams)
        {
            ShowInventory((PlayerInventoryRightButtonBlockState)showParams["panel_buttons_state"]);
            CustomPanel = Controllers.AssetResourcesManager.AddChildFromReference(CustomPanelRoot, (string)showParams["custom_panel"]);
            CustomPanel.GetComponentInChildren<UILabel>().text = Localization.Get(((CustomPanelView)showParams["custom_view_data"]).Title);
            ShowEquipped();
        }

        public void ShowWithObject(UiBaseView objectPanel, Inventory objectInventory)
        {
            ShowInventory(PlayerInventoryRightButtonBlockState.ObjectPanel);
            (_objectPanel, _objectInventory) = (objectPanel, objectInventory);
        }

        private void Update()
        {
            if (RightButtonBlockState == PlayerInventoryRightButtonBlockState.ObjectPanel && _objectPanel == null)
            {
                Hide();
            }
        }

        private Controllers.Map.PlayerController Player =>
            Controllers.GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController.PlayerController;

        /// <summary>
        /// Showing the items wears them for the time since they were last shown.
        /// </summary>
        private void ShowInventory(PlayerInventoryRightButtonBlockState state)
        {
            if (CustomPanel != null)
            {
                Destroy(CustomPanel);
            }
            Inventory = Player.Inventory;
            Inbox = null;
            RightButtonBlockState = state;
            InboxSlots.gameObject.SetActive(state == PlayerInventoryRightButtonBlockState.Inbox);
            Inventory.Slots.ForEach(slot => slot.ItemHolder.UpdateConditionByTimeDiff());
            InventorySlots.SetInventory(Inventory);
            Show();
        }

        private void OnInventorySlotClicked(ItemHolderSlot slot)
        {
            if (RightButtonBlockState == PlayerInventoryRightButtonBlockState.ObjectPanel)
            {
                _objectInventory.TakeFrom(slot);
            }
            else if (RightButtonBlockState == PlayerInventoryRightButtonBlockState.EquipmentPanel && slot.ItemHolder.Item.WeaponProperties != null)
            {
                ItemHolder held = Player.EquippedWeapon;
                Controllers.GameManager.Instance.DataManager.MainGameLogic.LevelManager.Player.PlayerEquipmentController.Equip(slot.ItemHolder);
                slot.SetItemHolder(held ?? ItemHolder.ItemHolderNull);
                ShowEquipped();
            }
        }

        private void ShowEquipped()
        {
            CustomPanel.transform.Find("Weapon").GetComponent<UILabel>().text =
                Player.EquippedWeapon == null ? string.Empty : Localization.Get(Player.EquippedWeapon.Item.BaseProperties.LocalizedName);
        }
    }
}
