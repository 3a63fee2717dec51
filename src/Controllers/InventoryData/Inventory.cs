using System.Collections.Generic;
using System.Linq;
using Controllers.World.Base;
using Models;
using Models.Items;
using Models.SaveModels;

namespace Controllers.InventoryData
{
    /// <summary>
    /// A number of item slots. Items added fill the stacks of the same item up to MaxInSlot before the empty slots
    /// that take the item.
    /// </summary>
    public class Inventory
    {
        public List<ItemHolderSlot> Slots { get; }

        public Inventory(int size, params string[] acceptedItems)
        {
            Slots = Enumerable.Range(0, size).Select(i => new ItemHolderSlot(acceptedItems)).ToList();
        }

        public Inventory(params ItemHolderSlot[] slots)
        {
            Slots = slots.ToList();
        }

        /// <summary>
        /// Returns the amount that found no room.
        /// </summary>
        public int AddItem(ItemBase item, int amount)
        {
            foreach (var slot in Slots.Where(s => s.ItemHolder.Item == item).Concat(Slots.Where(s => s.ItemHolder.Item == ItemBase.ItemBaseNull && s.Accepts(item))))
            {
                int added = System.Math.Min(amount, slot.ItemHolder.GetFreeItemCapacity(item));
                if (added > 0 && slot.ItemHolder.Item == item)
                {
                    slot.ChangeAmount(added);
                }
                else if (added > 0)
                {
                    slot.SetItemHolder(CreateHolder(item, added));
                }
                amount -= added;
            }
            return amount;
        }

        public int GetFreeCapacity(ItemBase item)
        {
            return Slots.Sum(slot => slot.ItemHolder.GetFreeItemCapacity(item));
        }

        public int HasItemAmount(string itemName)
        {
            return Slots.Sum(slot => slot.HasItemAmount(itemName));
        }

        /// <summary>
        /// Takes the amount from the stacks of the item, or nothing when there is not enough.
        /// </summary>
        public bool RemoveItem(string itemName, int amount)
        {
            if (HasItemAmount(itemName) < amount)
            {
                return false;
            }
            foreach (var slot in Slots)
            {
                int taken = System.Math.Min(amount, slot.HasItemAmount(itemName));
                if (taken > 0)
                {
                    slot.ChangeAmount(-taken);
                    amount -= taken;
                }
            }
            return true;
        }

        /// <summary>
        /// Moves what fits of the slot's stack here; the rest stays in the slot. An item that fills a slot alone
        /// moves with its holder, so its condition and loaded ammo come along.
        /// </summary>
        public void TakeFrom(ItemHolderSlot slot)
        {
            ItemHolderSlot empty = Slots.FirstOrDefault(s => s.ItemHolder.Item == ItemBase.ItemBaseNull && s.Accepts(slot.ItemHolder.Item));
            if (slot.ItemHolder.Item.BaseProperties.MaxInSlot == 1 && empty != null)
            {
                empty.SetItemHolder(slot.ItemHolder);
                slot.SetItemHolder(ItemHolder.ItemHolderNull);
            }
            else
            {
                slot.ChangeAmount(AddItem(slot.ItemHolder.Item, slot.ItemHolder.Amount) - slot.ItemHolder.Amount);
            }
        }

        public List<ItemHolderSaveModel> GetModel()
        {
            return Slots.Select(slot => slot.ItemHolder.GetModel()).ToList();
        }

        /// <summary>
        /// A fire weapon comes back with its loaded ammo; an empty slot's "ItemBaseNull", or a slot the save does
        /// not have, is empty.
        /// </summary>
        public void SetModel(List<ItemHolderSaveModel> saveModels)
        {
            for (int i = 0; i < Slots.Count; i++)
            {
                Slots[i].SetItemHolder(i < saveModels.Count ? LoadHolder(saveModels[i]) ?? ItemHolder.ItemHolderNull : ItemHolder.ItemHolderNull);
            }
        }

        /// <summary>
        /// Null for "ItemBaseNull"; a fire weapon keeps its ammo.
        /// </summary>
        public static ItemHolder LoadHolder(ItemHolderSaveModel saveModel)
        {
            ItemBase item = FactoryManager.ItemBasePool.GetItem(saveModel?.ItemName);
            return item == ItemBase.ItemBaseNull ? null
                : item.WeaponProperties?.MagazineSize > 0 ? new FireWeaponItemHolder(saveModel) : new ItemHolder(saveModel);
        }

        private static ItemHolder CreateHolder(ItemBase item, int amount)
        {
            return item.WeaponProperties?.MagazineSize > 0 ? new FireWeaponItemHolder(item, amount, 0) : new ItemHolder(item, amount);
        }
    }
}
