using Controllers.Characters.PlayerControllers;
using Models.Interactive.Interfaces;
using UI.GameUi.GameDialogs;
using UnityEngine;

namespace Controllers.World
{
    /// <summary>
    /// The garage of a level: used, it opens the garage dialog, whose Respawn brings the level's car back to its
    /// spawn place.
    /// </summary>
    public class CarGarageController : MonoBehaviour, IBaseInteractive
    {
        public bool Use(PlayerViewController pvc = null)
        {
            var dialog = (UiCarGarageDialogView)GameManager.Instance.DisplayManager.ShowDialogView("CarGarageDialog");
            dialog.OnRespawnButtonClicked = GameManager.Instance.DataManager.MainGameLogic.LevelManager.VehicleSpawnController.RespawnCar;
            return true;
        }
    }
}
