using Controllers.InventoryData;
using Controllers.MainManagers.ModelViewEvent;
using Models.SaveModels;

namespace Controllers.Map
{
    /// <summary>
    /// A backpack of the global world, lying in a scene; its view shows it there.
    /// </summary>
    public class GlobalBackpackController
    {
        public ModelViewEventLink ModelViewEventLink { get; } = new ModelViewEventLink();

        public BackpackSaveModel Model { get; }

        public GlobalBackpackController(BackpackSaveModel model)
        {
            Model = model;
        }

        /// <summary>
        /// Its items go to the player's inventory, it leaves the global world and its view goes.
        /// </summary>
        public void PickUp()
        {
            var globalWorld = GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController;
            foreach (var item in Model.Items)
            {
                var holder = Inventory.LoadHolder(item);
                globalWorld.PlayerController.Inventory.AddItem(holder.Item, holder.Amount);
            }
            globalWorld.Backpacks.Remove(this);
            ModelViewEventLink.Publish("on_manual_destroy");
        }
    }
}
