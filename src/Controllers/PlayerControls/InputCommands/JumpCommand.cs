/*
 * Makes the player jump with a fixed speed, but only when the player is not fully locked and the
 * character controller is on the ground.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  using UnityEngine;

  public class JumpCommand : BaseCommand
  {
    /// <summary>
    /// The same jump speed is passed to OnPlayerJump on every accepted jump.
    /// </summary>
    private const float _jumpSpeed = 15;
    private PlayerMovementController _playerMovementController;

    public JumpCommand(GameManager gameManager)
      : base(gameManager)
    {
      _playerMovementController = gameManager.DataManager.MainGameLogic.LevelManager.Player.PlayerMovementController;
    }

    public override void Run(Vector2? value)
    {
      if (_playerMovementController.LockState == PlayerLockState.FullLock)
      {
        return;
      }

      // Requiring the CharacterController's isGrounded flag stops a jump from starting in mid-air.
      if (_playerMovementController.CharacterController.isGrounded)
      {
        _playerMovementController.OnPlayerJump(_jumpSpeed);
      }
    }
  }
}
