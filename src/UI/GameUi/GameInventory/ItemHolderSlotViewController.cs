using Controllers.InventoryData;
using UnityEngine;

namespace UI.GameUi.GameInventory
{
    /// <summary>
    /// Shows one item slot: the item's icon and the amount.
    /// </summary>
    public class ItemHolderSlotViewController : MonoBehaviour
    {
        public UISprite Icon;
        public UILabel AmountLabel;

        public ItemHolderSlot ItemHolderSlot { get; private set; }

        public void SetItemHolderSlot(ItemHolderSlot slot)
        {
            ItemHolderSlot = slot;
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
