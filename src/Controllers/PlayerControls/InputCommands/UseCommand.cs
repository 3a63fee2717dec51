/*
 * Turns the world interaction controller's use button state on when the player is not in a car and
 * not fully locked.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  public class UseCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public UseCommand(GameManager gameManager)
      : base(gameManager)
    {
      _playerViewController = gameManager.DataManager.MainGameLogic.LevelManager.Player;
    }

    public override void Run(UnityEngine.Vector2? value)
    {
      if (_playerViewController.PlayerMovementController.LockState == PlayerLockState.FullLock)
      {
        return;
      }

      // The exit commands pass false to ChangeUseButtonState; this is the matching call that
      // passes true.
      if (_playerViewController.WorldInteractionController.CarViewController == null)
      {
        _playerViewController.WorldInteractionController.ChangeUseButtonState(true);
      }
    }
  }
}
