/*
 * Writes the horizontal input axis into the car's SteeringModifier while the player is in a car
 * and not fully locked.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;
  using Controllers.World.Technics.TransportCustomization;

  using UnityEngine;

  public class RotateCarCommand : BaseCommand
  {
    private PlayerWorldInteractionController _playerWorldInteractionController;

    private PlayerMovementController _playerMovementController;

    public RotateCarCommand(GameManager gameManager)
      : base(gameManager)
    {
      _playerMovementController = gameManager.DataManager.MainGameLogic.LevelManager.Player.PlayerMovementController;
      _playerWorldInteractionController = gameManager.DataManager.MainGameLogic.LevelManager.Player.WorldInteractionController;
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

        // A null input sets steering to 0. Otherwise x is passed through unclamped, so (1.8, 0) is
        // stored as 1.8; the y component is left to MoveCarCommand.
        drivingControls.SteeringModifier = value == null ? 0 : value.Value.x;
      }
    }
  }
}
