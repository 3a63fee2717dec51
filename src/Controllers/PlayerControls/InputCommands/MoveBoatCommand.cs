/*
 * Feeds the vertical axis of the stick input into the boat's acceleration while the player is in a
 * boat and not fully locked. The value is clamped to the range -1 to 1. A null input resets
 * acceleration to zero, so a missing value never leaves the last acceleration in place.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  using UnityEngine;

  public class MoveBoatCommand : BaseCommand
  {
    private PlayerWorldInteractionController _playerWorldInteractionController;

    private PlayerMovementController _playerMovementController;

    public MoveBoatCommand(GameManager gameManager)
      : base(gameManager)
    {
      _playerWorldInteractionController = gameManager.DataManager.MainGameLogic.LevelManager.Player.WorldInteractionController;
      _playerMovementController = gameManager.DataManager.MainGameLogic.LevelManager.Player.PlayerMovementController;
    }

    public override void Run(Vector2? value)
    {
      if (_playerMovementController.LockState == PlayerLockState.FullLock)
      {
        return;
      }

      if (_playerWorldInteractionController.SceneBoatViewController != null)
      {
        if (value != null)
        {
          // For example, an input of (0, 2.5) gives acceleration 1 and (0, -0.3) gives -0.3; the x
          // axis is ignored here.
          var acceleration = Mathf.Clamp(value.Value.y, -1f, 1f);
          _playerWorldInteractionController.SceneBoatViewController.DrivingControls.AccelerationValue = acceleration;
        }
        else
        {
          _playerWorldInteractionController.SceneBoatViewController.DrivingControls.AccelerationValue = 0f;
        }
      }
    }
  }
}
