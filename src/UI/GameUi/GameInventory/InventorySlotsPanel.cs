using System.Collections.Generic;
using System.Linq;
using Controllers.InventoryData;
using UnityEngine;

namespace UI.GameUi.GameInventory
{
    /// <summary>
    /// Lists an inventory's stacks, kept up to date as its slots change. Initialized with show params, it takes
    /// the inventory under "inventory". Each slot has a child named by its index that the player clicks; unless
    /// told otherwise, a click takes the slot's stack into the player's inventory.
    /// </summary>
    public class InventorySlotsPanel : MonoBehaviour
    {
        public UILabel ContentLabel;

        public Inventory Inventory { get; private set; }

        public System.Action<ItemHolderSlot> OnSlotClicked = ItemHolderSlotViewController.TakeToPlayer;

        public void Initialize(Dictionary<string, object> showParams)
        {
            if (showParams != null && showParams.TryGetValue("inventory", out object inventory))
            {
                SetInventory((Inventory)inventory);
            }
        }

        public void SetInventory(Inventory inventory)
        {
            Inventory?.Slots.ForEach(slot => slot.OnItemChange -= Refresh);
            Inventory = inventory;
            for (int i = transform.childCount; i < inventory.Slots.Count; i++)
            {
                int index = i;
                UIEventListener.Get(Controllers.AssetResourcesManager.CreateEmptyGameObject(i.ToString(), transform)).onClick =
                    go => OnSlotClicked?.Invoke(Inventory.Slots[index]);
            }
            inventory.Slots.ForEach(slot => slot.OnItemChange += Refresh);
            Refresh();
        }

        private void Refresh()
        {
            ContentLabel.text = string.Join(", ", Inventory.Slots.Where(s => s.ItemHolder.Amount > 0)
                .Select(s => s.ItemHolder.Item.Names[0] + " x" + s.ItemHolder.Amount));
        }
    }
}
