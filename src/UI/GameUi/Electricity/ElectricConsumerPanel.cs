using Assets.resources.Prefabs.UI.Widgets.ChooseWidget;
using Controllers.World.Technics;
using Models.Interactive.Electricity.Base;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.GameUi.Electricity
{
    /// <summary>
    /// The part of a device's panel that shows its consumption and chooses the switch it hangs on.
    /// </summary>
    public class ElectricConsumerPanel : UiBasePanelView
    {
        [SerializeField]
        protected ChooseWidgetController _chooseSwitchWidget;

        [SerializeField]
        protected UILabel _consumptionAmount;

        protected ElectricityManager _electricityManager;

        protected ElectricConsumerComponent _consumer;

        protected void OnChooseHandler(string selectedItem)
        {
            _consumer.SetParentSwitchId(selectedItem);
        }

        protected void RefreshList()
        {
            _chooseSwitchWidget.SetItems(_electricityManager.GetAllSwitchIds());
        }
    }
}
