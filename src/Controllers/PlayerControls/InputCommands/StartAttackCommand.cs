/*
 * Tells the equipment controller that an attack started. The input is ignored during a full lock
 * or while another player action is running.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  public class StartAttackCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public StartAttackCommand(GameManager gameManager) : base(gameManager)
    {
      _playerViewController = gameManager.DataManager.MainGameLogic.LevelManager.Player;
    }

    public override void Run(UnityEngine.Vector2? value)
    {
      if (_playerViewController.PlayerMovementController.LockState == PlayerLockState.FullLock)
      {
        return;
      }

      // Both checks simply return, so a press during a running action is lost rather than
      // buffered.
      if (_playerViewController.CurrentPlayerAction != null)
      {
        return;
      }

      _playerViewController.PlayerEquipmentController.AttackStarted();
    }
  }
}
