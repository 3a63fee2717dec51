/*
 * Passes a non-zero rotation delta to the player movement controller, and skips it during a full
 * lock.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  using UnityEngine;

  public class RotateCommand : BaseCommand
  {
    private PlayerViewController _player;

    public RotateCommand(GameManager gameManager)
      : base(gameManager)
    {
      _player = gameManager.DataManager.MainGameLogic.LevelManager.Player;
    }

    public override void Run(Vector2? value)
    {
      if (_player.PlayerMovementController.LockState == PlayerLockState.FullLock)
      {
        return;
      }

      // Null or zero-length deltas are dropped, so OnRotation is called only for actual movement.
      if (value != null && value.Value.magnitude > 0)
      {
        _player.PlayerMovementController.OnRotation(value.Value);
      }
    }
  }
}
