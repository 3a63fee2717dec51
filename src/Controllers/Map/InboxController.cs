using System.Collections.Generic;
using Controllers.InventoryData;
using Models.Items;

namespace Controllers.Map
{
    /// <summary>
    /// The global player's inbox: items granted to the player wait there to be taken.
    /// </summary>
    public class InboxController
    {
        public Inventory Inventory { get; } = new Inventory(20);

        public void AddToInventory(Dictionary<ItemBase, int> items)
        {
            foreach (var item in items)
            {
                Inventory.AddItem(item.Key, item.Value);
            }
        }
    }
}
