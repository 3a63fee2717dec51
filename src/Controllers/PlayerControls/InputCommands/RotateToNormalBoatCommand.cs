/*
 * Asks the current boat to rotate back to its normal position, but only when the player is in a
 * boat and not fully locked. The input value is ignored.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  using UnityEngine;

  public class RotateToNormalBoatCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public RotateToNormalBoatCommand(GameManager gameManager)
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

      // Without a boat the command does nothing at all, not even change the use button.
      if (_playerViewController.WorldInteractionController.SceneBoatViewController != null)
      {
        _playerViewController.WorldInteractionController.SceneBoatViewController.RotateToNormalPosition();
      }
    }
  }
}
