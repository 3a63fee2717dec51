using UnityEngine;

namespace UI.GameUi.HUD
{
    /// <summary>
    /// The car's buttons on the game screen; the lights button shows whether the headlight is on.
    /// </summary>
    public class CarControlPanel : GameScreenPanel
    {
        public GameObject LightsOnState;

        public void RefreshCarLightsButton()
        {
            var car = Controllers.GameManager.Instance.DataManager.MainGameLogic.LevelManager.Player.WorldInteractionController.CarViewController;
            LightsOnState.SetActive(car != null && car.State.HeadlightOn);
        }
    }
}
