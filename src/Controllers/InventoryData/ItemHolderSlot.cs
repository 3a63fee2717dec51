using System;
using Controllers.World.Base;

namespace Controllers.InventoryData
{
    /// <summary>
    /// One slot that holds a stack of an item, or the empty holder; it tells when its stack changes.
    /// </summary>
    public class ItemHolderSlot
    {
        public ItemHolder ItemHolder { get; private set; } = ItemHolder.ItemHolderNull;

        public event Action OnItemChange;

        public void SetItemHolder(ItemHolder itemHolder)
        {
            ItemHolder = itemHolder;
            OnItemChange?.Invoke();
        }

        /// <summary>
        /// Changes the amount of the stack; none left empties the slot.
        /// </summary>
        public void ChangeAmount(int delta)
        {
            ItemHolder.Amount += delta;
            SetItemHolder(ItemHolder.Amount > 0 ? ItemHolder : ItemHolder.ItemHolderNull);
        }

        public int HasItemAmount(string itemName)
        {
            return ItemHolder.Item.Names.Contains(itemName) ? ItemHolder.Amount : 0;
        }
    }
}
