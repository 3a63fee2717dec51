/*
 * Notifies the equipment controller that manual aim changed. The input is ignored while the player
 * is fully locked or already busy with an action.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  public class ManualAimCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public ManualAimCommand(GameManager gameManager)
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

      // A non-null CurrentPlayerAction means an action is in progress, so the aim input is dropped
      // rather than queued.
      if (_playerViewController.CurrentPlayerAction != null)
      {
        return;
      }

      _playerViewController.PlayerEquipmentController.ManualAimChanged();
    }
  }
}
