/*
 * Sets the boat's steering from the horizontal axis of the input while the player is in a boat and
 * not fully locked.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;
  using Controllers.World.Technics.TransportCustomization;

  using UnityEngine;

  public class RotateBoatCommand : BaseCommand
  {
    private PlayerWorldInteractionController _playerWorldInteractionController;

    private PlayerMovementController _playerMovementController;

    public RotateBoatCommand(GameManager gameManager)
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

      // A null input leaves SteeringValue as it was; unlike MoveBoatCommand, nothing resets it to
      // zero here.
      if (value != null && _playerWorldInteractionController.SceneBoatViewController != null)
      {
        // For example, an x of -3 is clamped to -1, and an x of 0.4 stays 0.4.
        var steering = Mathf.Clamp(value.Value.x, -1f, 1f);
        _playerWorldInteractionController.SceneBoatViewController.DrivingControls.SteeringValue = steering;
      }
    }
  }
}
