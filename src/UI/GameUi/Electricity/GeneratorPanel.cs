/*
 * Panel that shows an electric generator's power and fuel consumption and lets the player attach
 * the generator to one of the PCU ids that the electricity manager reports. OnInitialize reads the
 * generator from ShowParams under "model", fills the choose widget with all PCU ids, writes the
 * two labels and preselects the generator's current parent PCU. Each later choice from the widget
 * is passed straight to the generator's SetPcu.
 */
using Assets.resources.Prefabs.UI.Widgets.ChooseWidget;
using Controllers.MainManagers;
using Controllers.World.Technics;
using Models.Interactive.Electricity.Base;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.GameUi.Electricity
{
    public class GeneratorPanel : UiBasePanelView
    {
        [SerializeField]
        private UILabel _powerAmount;

        [SerializeField]
        private UILabel _fuelConsumptionAmount;

        [SerializeField]
        private ChooseWidgetController _chooseEcuWidget;

        private ElectricGeneratorInteractive _generator;

        /// <summary>
        /// Raises the initialize event.
        /// </summary>
        protected override void OnInitialize()
        {
            // The widget is initialized before its handler is attached and before RefreshList
            // gives it items.
            _chooseEcuWidget.Initialize();
            _chooseEcuWidget.OnChoose += OnChooseHandler;

            // If there is no "model" entry, or it is not an ElectricGeneratorInteractive, the
            // labels and the list are left untouched.
            if (ShowParams.ContainsKey("model"))
            {
                _generator = ShowParams["model"] as ElectricGeneratorInteractive;

                if (_generator != null)
                {
                    RefreshList();

                    _powerAmount.text = _generator.Power.ToString();
                    _fuelConsumptionAmount.text = _generator.FuelConsumption.ToString();

                    // The list is filled first, so the generator's current PCU id can be matched
                    // among the items and shown as chosen.
                    _chooseEcuWidget.ChooseAlreadySelectedItem(_generator.GetParentPcuId());
                }
            }
        }

        /// <summary>
        /// Raises the choose event.
        /// </summary>
        /// <param name="selectedItem">Selected item.</param>
        private void OnChooseHandler(string selectedItem)
        {
            // The chosen string is the PCU id itself, because the items come from GetAllPcuIds.
            _generator.SetPcu(selectedItem);
        }

        /// <summary>
        /// Refreshs the list.
        /// </summary>
        private void RefreshList()
        {
            _chooseEcuWidget.SetItems(ElectricityManager.Instance.GetAllPcuIds());
        }

        private void OnDestroy()
        {
            // Assigning null removes every OnChoose subscriber, not just this panel's handler.
            _chooseEcuWidget.OnChoose = null;
        }
    }
}
