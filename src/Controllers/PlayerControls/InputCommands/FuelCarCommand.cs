/*
 * Opens the current car's fuel dialog in response to input, and is skipped while the player's
 * movement is fully locked.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  public class FuelCarCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public FuelCarCommand(GameManager gameManager)
      : base(gameManager)
    {
      // Caches the player found through the level manager when the command is built.
      _playerViewController = gameManager.DataManager.MainGameLogic.LevelManager.Player;
    }

    public override void Run(UnityEngine.Vector2? value)
    {
      if (_playerViewController.PlayerMovementController.LockState == PlayerLockState.FullLock)
      {
        return;
      }

      _playerViewController.WorldInteractionController.CarViewController.ShowFuelDialog();
    }
  }
}
