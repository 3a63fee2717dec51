using System;
using System.Linq;
using Controllers.World.Base;

namespace Controllers.InventoryData
{
    /// <summary>
    /// One slot that holds a stack of an item, or the empty holder; it tells when its stack changes. An object's
    /// slot takes only the items it is made for; with none named, it takes any.
    /// </summary>
    public class ItemHolderSlot
    {
        private readonly string[] _acceptedItems;

        public ItemHolderSlot(params string[] acceptedItems)
        {
            _acceptedItems = acceptedItems;
        }

        public ItemHolder ItemHolder { get; private set; } = ItemHolder.ItemHolderNull;

        public bool Accepts(Models.Items.ItemBase item)
        {
            return _acceptedItems.Length == 0 || item.Names.Intersect(_acceptedItems).Any();
        }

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
