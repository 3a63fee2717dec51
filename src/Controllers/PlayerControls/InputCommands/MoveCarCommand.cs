/*
 * Writes the vertical axis of the input into the car's AccelModifier while the player has a car. A
 * null input sets it to zero, and the full lock check runs before anything else.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  using UnityEngine;

  public class MoveCarCommand : BaseCommand
  {
    private PlayerWorldInteractionController _playerWorldInteractionController;

    private PlayerMovementController _playerMovementController;

    public MoveCarCommand(GameManager gameManager)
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

      if (_playerWorldInteractionController.CarViewController != null)
      {
        var drivingControls = _playerWorldInteractionController.CarViewController.DrivingControls;

        // The y value is not clamped here, so an input of (0, 2.5) is stored as 2.5.
        drivingControls.AccelModifier = value == null ? 0 : value.Value.y;
      }
    }
  }
}
