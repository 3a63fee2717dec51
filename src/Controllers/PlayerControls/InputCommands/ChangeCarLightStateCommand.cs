/*
 * Toggles the player's car headlight from an input event and then refreshes the car control
 * panel's lights button. Nothing happens while the player's movement is fully locked.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  public class ChangeCarLightStateCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public ChangeCarLightStateCommand(GameManager gameManager)
      : base(gameManager)
    {
      // The player is looked up once when the command is built, and this reference is used on
      // every run.
      _playerViewController = gameManager.DataManager.MainGameLogic.LevelManager.Player;
    }

    public override void Run(UnityEngine.Vector2? value)
    {
      if (_playerViewController.PlayerMovementController.LockState == PlayerLockState.FullLock)
      {
        return;
      }

      _playerViewController.WorldInteractionController.CarViewController.SwitchHeadlight();
      _playerViewController.PlayerUiController.GameScreenView.CarControlPanel.RefreshCarLightsButton();
    }
  }
}
