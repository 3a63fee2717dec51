using Controllers.InventoryData;
using Models.Interactive.Interfaces;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.GameUi.GameInventory
{
    /// <summary>
    /// The panel of an object that converts items: it shows the object's inventories and starts its work.
    /// </summary>
    public abstract class ItemConvertPanel : UiBasePanelView
    {
        public abstract void StartConvert(GameObject go);

        public abstract void SetConverterObject(IStartable mainObject);

        public abstract void SetInventories(Inventory fuelInventory, Inventory inputInventory, Inventory outputInventory);

        public abstract void Refresh();
    }
}
