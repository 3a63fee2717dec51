using UI.GameUi.HUD;
using UnityEngine;

namespace Controllers.Characters.PlayerControllers
{
    /// <summary>
    /// The player's side of the game screen.
    /// </summary>
    public class PlayerUiController : MonoBehaviour
    {
        public GameScreenView GameScreenView => GameManager.Instance.DisplayManager.CurrentScreen as GameScreenView;

        public void ShowLogText(string text)
        {
            GameScreenView.LogLabel.text = text;
        }
    }
}
