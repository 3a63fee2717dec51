/*
 * Handles the exit-car input. Unless the player is fully locked, it leaves the current car through
 * the world interaction controller; when no car is set, it only turns the use button state off.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  using UnityEngine;

  public class ExitCarCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public ExitCarCommand(GameManager gameManager)
      : base(gameManager)
    {
      _playerViewController = gameManager.DataManager.MainGameLogic.LevelManager.Player;
    }

    public override void Run(Vector2? value)
    {
      if (_playerViewController.PlayerMovementController.LockState == PlayerLockState.FullLock)
      {
        return;
      }

      // With no car there is nothing to exit, so the use button is switched off instead.
      if (_playerViewController.WorldInteractionController.CarViewController == null)
      {
        _playerViewController.WorldInteractionController.ChangeUseButtonState(false);
      }
      else
      {
        _playerViewController.WorldInteractionController.ExitCar();
      }
    }
  }
}
