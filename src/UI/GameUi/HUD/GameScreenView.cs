using UI.GameUi.GameInventory;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.GameUi.HUD
{
    /// <summary>
    /// The game screen (the HUD) shown while the player is in a level: its buttons run the player's commands of
    /// the same names, and its panels show the player's inventory, crafting and the map.
    /// </summary>
    public class GameScreenView : UiBaseScreenView
    {
        public GameObject ButtonsRoot;
        public UILabel LogLabel;
        public GameScreenPanel CraftPanel;
        public GameScreenPanel MapPanel;
        public PlayerInventoryInteractionPanel PlayerInventoryInteractionPanel;

        protected override void OnInitialize()
        {
            foreach (Transform button in ButtonsRoot.transform)
            {
                UIEventListener.Get(button.gameObject).onClick = go =>
                    GameManager.DataManager.MainGameLogic.LevelManager.Player.InputController.InputPlayerBinder.ButtonPressed(go.name);
            }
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
