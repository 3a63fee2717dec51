/*
 * Handles the exit-boat input. Unless the player is fully locked, it leaves the current boat
 * through the world interaction controller; when no boat is set, it only turns the use button
 * state off.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;
  using UnityEngine;

  public class ExitBoatCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public ExitBoatCommand(GameManager gameManager)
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

      // No boat set means there is nothing to exit, so the use button is switched off instead.
      if (_playerViewController.WorldInteractionController.SceneBoatViewController == null)
      {
        _playerViewController.WorldInteractionController.ChangeUseButtonState(false);
      }
      else
      {
        _playerViewController.WorldInteractionController.ExitBoat();
      }
    }
  }
}
