/*
 * Turns a stick offset in pixels into player movement scaled to at most unit length, and decides
 * whether the player runs.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  using UnityEngine;

  public class MoveCommand : BaseCommand
  {
    private const float MinYToRun = 0.9f;

    private float _maxThumbDelta;

    private PlayerMovementController _playerMovementController;

    public MoveCommand(GameManager gameManager)
      : base(gameManager)
    {
      _playerMovementController = gameManager.DataManager.MainGameLogic.LevelManager.Player.PlayerMovementController;
      // An offset this long counts as full speed: 100 divided by the UI root's
      // pixelSizeAdjustment, so an adjustment of 2 gives 50 pixels.
      _maxThumbDelta = 100 / gameManager.DisplayManager.UIRoot.pixelSizeAdjustment;
    }

    public override void Run(Vector2? value)
    {
      if (_playerMovementController.LockState == PlayerLockState.FullLock)
      {
        _playerMovementController.SetRunMode(false);
        return;
      }

      if (value != null)
      {
        var velocity = value.Value / _maxThumbDelta;

        var sqrMagnitude = velocity.sqrMagnitude;
        if (sqrMagnitude > 1f)
        {
          velocity = velocity.normalized;
        }

        // Running needs a full-length push that points mostly forward. With a maximum of 50, an
        // input of (0, 60) becomes (0, 1) and runs. An input of (30, 45) normalizes to a y of
        // about 0.83 and walks.
        _playerMovementController.SetRunMode(velocity.y >= MinYToRun && sqrMagnitude >= 1f);

        if (sqrMagnitude > 0)
        {
          // Sideways movement is cut to a quarter after the run check, so strafing moves slower
          // than forward motion.
          velocity.x *= 0.25f;
          _playerMovementController.OnPlayerMove(velocity);
        }
      }
      else
      {
        _playerMovementController.SetRunMode(false);
        _playerMovementController.OnPlayerMove(Vector2.zero);
      }
    }
  }
}
