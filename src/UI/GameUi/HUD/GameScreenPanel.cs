using UnityEngine;

namespace UI.GameUi.HUD
{
    /// <summary>
    /// A panel of the game screen that shows over it until hidden.
    /// </summary>
    public class GameScreenPanel : MonoBehaviour
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
