/*
 * Electric consumer panel with extra color buttons for an RGB lamp. OnInitialize sets up the
 * fields inherited from ElectricConsumerPanel: it reads "consumer" from ShowParams, shows its
 * consumption, fills the switch list and preselects the consumer's parent switch. When "rgbLamp"
 * is present, it also spawns one button per lamp color in the grid. Each button's background
 * sprite carries its color, and a click sends that color to the lamp through SetColor.
 */
using System.Collections.Generic;
using Controllers.World.Technics;
using Controllers.MainManagers;
using Models.Interactive.Electricity;
using UI.UiHelpScripts;
using UnityEngine;

namespace UI.GameUi.Electricity
{
    public class RgbLampPanel : ElectricConsumerPanel
    {
        [SerializeField]
        private UIGrid _colorsGrid;

        /// <summary>
        /// The color buttons.
        /// </summary>
        private List<ButtonController> _colorButtons;

        /// <summary>
        /// The rgb lamp link.
        /// </summary>
        private ElectricHomeRgbLampInteractive _rgbLamp;

        /// <summary>
        /// Raises the initialize event.
        /// </summary>
        protected override void OnInitialize()
        {
            // base.OnInitialize is not called, so this method sets up the inherited manager,
            // widget and consumer fields itself.
            _electricityManager = ElectricityManager.Instance;

            _chooseSwitchWidget.Initialize();
            _chooseSwitchWidget.OnChoose += OnChooseHandler;

            if (ShowParams.ContainsKey("consumer"))
            {
                _consumer = ShowParams["consumer"] as Models.Interactive.Electricity.Base.ElectricConsumerComponent;

                if (_consumer != null)
                {
                    _consumptionAmount.text = _consumer.Consumption.ToString();

                    RefreshList();

                    _chooseSwitchWidget.ChooseAlreadySelectedItem(_consumer.GetParentSwitchId());
                }
            }

            // The color section does not depend on the consumer section; either ShowParams entry
            // can be missing without affecting the other.
            if (ShowParams.ContainsKey("rgbLamp"))
            {
                _rgbLamp = ShowParams["rgbLamp"] as ElectricHomeRgbLampInteractive;

                if (_rgbLamp != null)
                {
                    _colorButtons = new List<ButtonController>();

                    foreach (var color in _rgbLamp.Colors)
                    {
                        // One button is created under the grid for each entry in Colors, in order,
                        // so three colors give three buttons.
                        GameObject buttonGameObject = Controllers.AssetResourcesManager.InstantiateFromReference("RgbColorButton", _colorsGrid.gameObject, true);

                        if (buttonGameObject != null)
                        {
                            // The click is hooked before the ButtonController check, so a spawned
                            // button without that component still gets the handler.
                            UIEventListener.Get(buttonGameObject).onClick += OnChooseColorClicked;
                            ButtonController buttonController = buttonGameObject.GetComponent<ButtonController>();

                            if (buttonController != null)
                            {
                                _colorButtons.Add(buttonController);
                                // The sprite tint is the only record of which color a button
                                // stands for, and OnChooseColorClicked reads it back.
                                buttonController.BackgroundSprite.color = color;
                            }
                        }
                    }

                    // Reposition lays out the buttons once all of them have been spawned.
                    _colorsGrid.Reposition();
                }
            }
        }

        /// <summary>
        /// Ons the choose color clicked.
        /// </summary>
        /// <param name="go">Go.</param>
        private void OnChooseColorClicked(GameObject go)
        {
            // The color sent to the lamp is whatever the clicked button's background sprite
            // currently shows, so retinting that sprite changes what is sent.
            _rgbLamp.SetColor(go.GetComponent<ButtonController>().BackgroundSprite.color);
        }

        private void OnDestroy()
        {
            // Assigning null removes every OnChoose subscriber, not just this panel's handler.
            _chooseSwitchWidget.OnChoose = null;
        }
    }
}
