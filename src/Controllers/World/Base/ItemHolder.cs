/*
 * A stack of one item type with an amount, a 0..1 condition and the time it was last shown,
 * convertible to and from ItemHolderSaveModel. ItemHolderNull stands for an empty slot: it holds
 * ItemBase.ItemBaseNull, ignores its constructor arguments and saves only a name marker.
 * UpdateConditionByTimeDiff wears the item down by the real time passed since LastShowingTime.
 */
using System;
using Controllers.MainManagers;
using Models;
using Models.Items;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.World.Base
{
    public class ItemHolder
    {
        /// <summary>
        /// One shared empty-slot instance.
        /// </summary>
        public static ItemHolderNull ItemHolderNull = new ItemHolderNull();
        private string _amount;
        private float _condition;

        public ItemHolder()
        {
            
        }

        public ItemHolder(ItemBase item, int amount, float condition = 1f)
        {
            Amount = amount;
            Item = item;
            Condition = condition;
            LastShowingTime = DateTime.Now;
        }

        public ItemHolder(ItemHolderSaveModel saveModel)
        {
            Amount = saveModel.Amount;
            // The item is looked up by the name GetModel saved (Names[0]), so that name must
            // resolve in FactoryManager.ItemBasePool.
            Item = FactoryManager.ItemBasePool.GetItem(saveModel.ItemName);
            Condition = saveModel.Condition;
            string timeString = saveModel.LastShowingTime;

            LastShowingTime = string.IsNullOrEmpty(timeString) ? DateTime.Now : Convert.ToDateTime(timeString);
        }

        public int Amount
        {
            get
            {
                // The amount is stored as a string offset by GameUtilitiesManager.RandomInt, and
                // the getter subtracts the same value. For example, setting 5 with an offset of
                // 100 stores "105", which reads back as 5. Before any set, the getter stores the
                // bare offset, which then reads as 0, and returns 0.
                return string.IsNullOrEmpty(_amount)
                           ? (_amount = GameUtilitiesManager.RandomInt.ToString()) != null ? 0 : 0
                           : int.Parse(_amount) - GameUtilitiesManager.RandomInt;
            }
            set { _amount = (value + GameUtilitiesManager.RandomInt).ToString(); }
        }

        public float Condition
        {
            get { return _condition; }
            set { _condition = Mathf.Clamp01(value); }
        }

        public ItemBase Item { get; protected set; }

        public DateTime LastShowingTime { get; protected set; }

        public virtual ItemHolderSaveModel GetModel()
        {
            ItemHolderSaveModel model = new ItemHolderSaveModel();

            model.ItemName = Item.Names[0];
            model.Amount = Amount;
            // Unbreakable items always save full condition.
            model.Condition = !Item.ConditionProperties.IsBreakable ? 1 : Condition;
            // Written in the round-trip format, which Convert.ToDateTime reads back under any
            // locale.
            model.LastShowingTime = LastShowingTime.ToString("o");

            return model;
        }

        public int GetFreeItemCapacity(ItemBase itemToCheck)
        {
            // For the same item, this returns the room left, floored at 0; e.g. MaxInSlot 10 with
            // Amount 7 gives 3. A different item gives 0, and an empty slot gives the whole
            // MaxInSlot of the item being checked.
            if (Item != ItemBase.ItemBaseNull)
            {
                return Item.Equals(itemToCheck)
                           ? Mathf.Max(0, Item.BaseProperties.MaxInSlot - Amount)
                           : 0;
            }
            return itemToCheck.BaseProperties.MaxInSlot;
        }

        public bool UpdateConditionByTimeDiff()
        {
            if (Item != null && Item.ConditionProperties.WearoutPerHour > 0)
            {
                DateTime currentTime = DateTime.Now;

                // Only whole seconds count, and the fraction is dropped while LastShowingTime
                // moves to now. For example, WearoutPerSecond 0.0001 over 3600 s takes 0.36 off
                // condition. The clamp in Condition stops at 0, at which point this returns true.
                var secondsPassed = (long) (currentTime.Subtract(LastShowingTime)).TotalSeconds;

                LastShowingTime = currentTime;

                Condition -= Item.ConditionProperties.WearoutPerSecond*secondsPassed;

                return Condition <= 0;
            }
            return false;
        }
    }

    public class ItemHolderNull : ItemHolder
    {
        public ItemHolderNull()
        {
            Item = ItemBase.ItemBaseNull;
        }

        public ItemHolderNull(ItemBase item, int amount, float condition = 1) : this()
        {
        }

        public ItemHolderNull(ItemHolderSaveModel saveModel) : this()
        {
        }

        public override ItemHolderSaveModel GetModel()
        {
            ItemHolderSaveModel model = new ItemHolderSaveModel();

            model.ItemName = "ItemBaseNull";

            return model;
        }
    }
}
