using Controllers.InventoryData;
using UnityEngine;

namespace UI.GameUi.GameInventory
{
    /// <summary>
    /// Shows one item slot: the item's icon and the amount. A click takes the slot's stack into the player's
    /// inventory.
    /// </summary>
    public class ItemHolderSlotViewController : MonoBehaviour
    {
        public UISprite Icon;
        public UILabel AmountLabel;

        public ItemHolderSlot ItemHolderSlot { get; private set; }

        public void SetItemHolderSlot(ItemHolderSlot slot)
        {
            ItemHolderSlot = slot;
            UIEventListener.Get(gameObject).onClick = go => TakeToPlayer(ItemHolderSlot);
        }

        public static void TakeToPlayer(ItemHolderSlot slot)
        {
            Controllers.GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController.PlayerController.Inventory.TakeFrom(slot);
        }

        /// <summary>
        /// Starts empty; UpdateView shows the slot.
        /// </summary>
        public void Initialize()
        {
            Icon.spriteName = null;
            AmountLabel.text = string.Empty;
        }

        public void UpdateView()
        {
            Icon.spriteName = ItemHolderSlot.ItemHolder.Item.BaseProperties.Icon;
            AmountLabel.text = ItemHolderSlot.ItemHolder.Amount > 0 ? ItemHolderSlot.ItemHolder.Amount.ToString() : string.Empty;
        }
    }
}
