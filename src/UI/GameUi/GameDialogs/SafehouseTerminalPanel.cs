/*
 * Terminal panel for a safehouse teleport, made of a fuel slot and a row of toggle buttons that
 * together form a binary code. The panel shows the terminal's fuel slot and watches it for item
 * changes. On each change it switches the teleport button's color and text, depending on whether
 * the slot holds at least TeleportPrice of the fuel item. Pressing teleport reads the toggles as a
 * binary number, passes it to the terminal, logs a message on failure and clears the toggles. The
 * fuel handler is attached on initialize and removed on hide.
 */
using System;
using Controllers.Characters.PlayerControllers;
using Controllers.World.Technics.SafeHouse;
using UI.GameUi.GameInventory;
using UI.MainMenuUi.MainMenuOthers;
using UI.UiBaseControllers;
using UI.UiHelpScripts;
using UnityEngine;

namespace UI.GameUi.GameDialogs
{
    public class SafehouseTerminalPanel : UiBasePanelView
    {
        [SerializeField]
        private ButtonController _teleportButton;

        [SerializeField]
        private ItemHolderSlotViewController _slotView;

        [SerializeField]
        private UiMenuButtonWithId[] _buttons;

        /// <summary>
        /// The terminal controller.
        /// </summary>
        private SafeHouseTerminalController _terminalController;

        /// <summary>
        /// The color of the enought fuel teleport button.
        /// </summary>
        private Color _enoughFuelTeleportButtonColor;

        /// <summary>
        /// The color of the not enought fuel teleport button.
        /// </summary>
        private Color _notEnoughFuelTeleportButtonColor;

        /// <summary>
        /// The player.
        /// </summary>
        private PlayerViewController _player;

        protected override void OnInitialize()
        {
            // Parsing these hex strings fills the two colors that OnFuelSlotItemChanged switches
            // between.
            ColorUtility.TryParseHtmlString("#00CEFF", out _enoughFuelTeleportButtonColor);
            ColorUtility.TryParseHtmlString("#FF8181", out _notEnoughFuelTeleportButtonColor);

            _player = GameManager.DataManager.MainGameLogic.LevelManager.Player;
            
            UIEventListener.Get(_teleportButton.gameObject).onClick += TryTeleportPlayer;

            _slotView.Initialize();

            object terminalController;
            // Without a "model" entry, the toggles are neither reset nor hooked and the fuel slot
            // is never bound.
            if (ShowParams.TryGetValue("model", out terminalController))
            {
                _terminalController = terminalController as SafeHouseTerminalController;

                for (int i = 0; i < _buttons.Length; i++)
                {
                    // Every toggle starts off. A toggle's value is whether its EnableState object
                    // is active.
                    _buttons[i].EnableState.SetActive(false);
                    _buttons[i].DisableState.SetActive(true);
                    UIEventListener.Get(_buttons[i].gameObject).onClick += KeyboardButtonClicked;
                }

                _slotView.SetItemHolderSlot(_terminalController.FuelSlot);
                _terminalController.FuelSlot.OnItemChange += OnFuelSlotItemChanged;
                // Called once directly so the button reflects the slot's current contents before
                // any change event fires.
                OnFuelSlotItemChanged();
            }
        }

        /// <summary>
        /// Raises the fuel slot item changed event.
        /// </summary>
        private void OnFuelSlotItemChanged()
        {
            _slotView.UpdateView();

            // For example, with TeleportPrice 10, holding 7 fuel units shows the not-enough state,
            // while 10 or more shows the teleport text.
            if (_terminalController.FuelSlot.HasItemAmount(_terminalController.FuelItemName) < _terminalController.TeleportPrice)
            {
                _teleportButton.BackgroundSprite.color = _notEnoughFuelTeleportButtonColor;
                _teleportButton.Label.text = Localization.Get("ui-ecu_state_not_enough_fuel");
            }
            else
            {
                _teleportButton.BackgroundSprite.color = _enoughFuelTeleportButtonColor;
                _teleportButton.Label.text = Localization.Get("ui-teleport");
            }
        }

        /// <summary>
        /// Tries the teleport player.
        /// </summary>
        /// <param name="go">Go.</param>
        private void TryTeleportPlayer(GameObject go)
        {
            // The code is a string of '1' and '0' built in array order, so _buttons[0] becomes the
            // most significant bit.
            string key = string.Empty;

            for (int i = 0; i < _buttons.Length; i++)
            {
                if (_buttons[i].EnableState.activeSelf)
                {
                    key += '1';
                }
                else
                {
                    key += '0';
                }
            }

            // Convert.ToInt32 with base 2 parses the string; four toggles set on, off, on, on give
            // "1011", which is 11.
            if (!_terminalController.TryTeleportPlayer(Convert.ToInt32(key, 2)))
            {
                _player.PlayerUiController.ShowLogText(Localization.Get("ui-wrong-teleport-coordinates"));
            }

            // The toggles are cleared whether or not the teleport succeeded.
            ResetButtons();
        }

        /// <summary>
        /// Keyboards the button clicked.
        /// </summary>
        /// <param name="go">Go.</param>
        private void KeyboardButtonClicked(GameObject go)
        {
            // Flips the clicked toggle by swapping which of its two state objects is active.
            UiMenuButtonWithId button = go.GetComponent<UiMenuButtonWithId>();

            if (button.EnableState.activeSelf)
            {
                button.EnableState.SetActive(false);
                button.DisableState.SetActive(true);
            }
            else
            {
                button.EnableState.SetActive(true);
                button.DisableState.SetActive(false);
            }
        }

        /// <summary>
        /// Resets the buttons.
        /// </summary>
        private void ResetButtons()
        {
            for (var i = 0; i < _buttons.Length; i++)
            {
                _buttons[i].EnableState.SetActive(false);
                _buttons[i].DisableState.SetActive(true);
            }
        }

        protected override void OnHide()
        {
            // Removes the handler added in OnInitialize, so slot changes no longer update this
            // panel while it is hidden.
            _terminalController.FuelSlot.OnItemChange -= OnFuelSlotItemChanged;
        }
    }
}
