using UI.GameUi.GameInventory;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.GameUi.HUD
{
    /// <summary>
    /// The game screen (the HUD) shown while the player is in a level: its buttons run the player's commands of
    /// the same names, and its panels show the player's inventory, crafting, the map and the
    /// vehicles' buttons. The help button opens the help in place of the screen.
    /// </summary>
    public class GameScreenView : UiBaseScreenView
    {
        public GameObject ButtonsRoot;
        public UILabel LogLabel;
        public GameScreenPanel CraftPanel;
        public GameScreenPanel MapPanel;
        public PlayerInventoryInteractionPanel PlayerInventoryInteractionPanel;
        public CarControlPanel CarControlPanel;
        public GameScreenPanel BoatControlPanel;
        public GameObject HelpButton;

        /// <summary>
        /// The car's and the boat's panels hold their buttons too.
        /// </summary>
        protected override void OnInitialize()
        {
            foreach (var root in new[] { ButtonsRoot, CarControlPanel.gameObject, BoatControlPanel.gameObject })
            {
                foreach (Transform button in root.transform)
                {
                    UIEventListener.Get(button.gameObject).onClick = go =>
                        GameManager.DataManager.MainGameLogic.LevelManager.Player.InputController.InputPlayerBinder.ButtonPressed(go.name);
                }
            }
            UIEventListener.Get(HelpButton).onClick = go =>
            {
                GameManager.DisplayManager.HideCurrentScreenView();
                GameManager.DisplayManager.ShowDialogView("GameHelpDialog");
            };
        }

        public void ClosePlayerInventoryIfShowing()
        {
            if (PlayerInventoryInteractionPanel.gameObject.activeSelf)
            {
                PlayerInventoryInteractionPanel.gameObject.SetActive(false);
            }
        }

        public void CloseCraftPanelIfShowing()
        {
            if (CraftPanel.gameObject.activeSelf)
            {
                CraftPanel.Hide();
            }
        }
    }
}
