/*
 * Switches the player into run mode unless the player is in water mode. A full lock instead forces
 * run mode off.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  using UnityEngine;

  public class RunCommand : BaseCommand
  {
    private PlayerMovementController _playerMovementController;

    public RunCommand(GameManager gameManager)
      : base(gameManager)
    {
      _playerMovementController = gameManager.DataManager.MainGameLogic.LevelManager.Player.PlayerMovementController;
    }

    public override void Run(Vector2? value)
    {
      if (_playerMovementController.LockState == PlayerLockState.FullLock)
      {
        // Turning run mode off under a full lock means the player never stays in run mode while
        // movement is blocked.
        _playerMovementController.SetRunMode(false);
        return;
      }

      if (!_playerMovementController.InWaterMode)
      {
        _playerMovementController.SetRunMode(true);
      }
    }
  }
}
