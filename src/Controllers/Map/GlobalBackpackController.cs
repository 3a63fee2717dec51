using System.Linq;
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
        /// Its items go to the player's inventory, with their condition and ammo; what does not fit stays in it.
        /// An emptied backpack leaves the global world and its view goes.
        /// </summary>
        public void PickUp()
        {
            var globalWorld = GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController;
            var slot = new ItemHolderSlot();
            Model.Items = Model.Items.Select(item =>
            {
                slot.SetItemHolder(Inventory.LoadHolder(item));
                globalWorld.PlayerController.Inventory.TakeFrom(slot);
                return slot.ItemHolder.GetModel();
            }).Where(item => item.Amount > 0).ToList();
            if (Model.Items.Count == 0)
            {
                globalWorld.Backpacks.Remove(this);
                ModelViewEventLink.Publish("on_manual_destroy");
            }
        }
    }
}
