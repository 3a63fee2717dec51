using Controllers.MainManagers.ModelViewEvent;
using Models.Interactive.Interfaces;
using UI.GameUi.GameInventory;
using UI.GameUi.GameWidgets;
using UI.UiHelpScripts;
using Controllers.InventoryData;
using UnityEngine;

namespace UI.GameUi.Farming
{
    /// <summary>
    /// Garden bed converter panel. It has input and output inventories, a status widget, and a
    /// start button that is hidden while work is in progress. It refreshes on model-view progress
    /// messages.
    /// </summary>
    public class GardenBedPanel : ItemConvertPanel, IModelViewSubscriber
    {
        public InventorySlotsPanel SourceInventoryPanel;
        public InventorySlotsPanel OutputInventoryPanel;
        public ItemConvertStatusWidget ConvertStatusWidget;

        /// <summary>
        /// The start convert button.
        /// </summary>
        public GameObject StartConvertButton;

        /// <summary>
        /// The current object.
        /// </summary>
        private IStartable _currentObject;

        /// <summary>
        /// Inits the view.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(StartConvertButton).onClick += StartConvert;
            // Both slot panels start with no inventory. SetInventories assigns them later.
            SourceInventoryPanel.Initialize(null);
            OutputInventoryPanel.Initialize(null);
            ConvertStatusWidget.Initialize();
        }

        /// <summary>
        /// Starts the convert.
        /// </summary>
        /// <param name="go">Go.</param>
        public override void StartConvert(GameObject go)
        {
            // SetConverterObject must have run first, because _currentObject stays null until
            // then.
            _currentObject.StartAction();
        }

        /// <summary>
        /// Sets the converter object.
        /// </summary>
        /// <param name="mainObject">Main object.</param>
        public override void SetConverterObject(IStartable mainObject)
        {
            _currentObject = mainObject;
            // Each call subscribes to the object it is given. Only the object set last is
            // unsubscribed in OnDestroy.
            _currentObject.GetModelViewEventLink().Subscribe(this);
            ConvertStatusWidget.SetStatusData(_currentObject);
            UpdateConversionStatus();
        }

        /// <summary>
        /// Sets the inventories.
        /// </summary>
        /// <param name="fuelInventory">Fuel inventory.</param>
        /// <param name="inputInventory">Input inventory.</param>
        /// <param name="outputInventory">Output inventory.</param>
        public override void SetInventories(Inventory fuelInventory, Inventory inputInventory, Inventory outputInventory)
        {
            // fuelInventory is not used. A garden bed shows only input and output.
            SourceInventoryPanel.SetInventory(inputInventory);
            OutputInventoryPanel.SetInventory(outputInventory);
        }

        /// <summary>
        /// Refresh data.
        /// </summary>
        public override void Refresh()
        {
            UpdateConversionStatus();
        }

        /// <summary>
        /// Raises the new message event.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="body">Body.</param>
        public void OnNewMessage(string type, object body = null)
        {
            // Only progress changes are handled. Other message types are ignored.
            if (type == "on_progress_changed")
            {
                Refresh();
            }
        }

        private void OnDestroy()
        {
            if (_currentObject != null)
            {
                _currentObject.GetModelViewEventLink().Unsubscribe(this);
            }
        }
            
        private void UpdateConversionStatus()
        {
            // Hiding the button while the object reports OnProgress keeps a second start from
            // being clicked during a run.
            StartConvertButton.SetActive(!_currentObject.GetWorkStatus().OnProgress);
        }
    }
}
