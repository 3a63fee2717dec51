/*
 * Tells the equipment controller that the attack stopped, and is skipped during a full lock.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  public class StopAttackCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public StopAttackCommand(GameManager gameManager) : base(gameManager)
    {
      _playerViewController = gameManager.DataManager.MainGameLogic.LevelManager.Player;
    }

    public override void Run(UnityEngine.Vector2? value)
    {
      // Unlike StartAttackCommand, there is no CurrentPlayerAction check, so a stop goes through
      // while an action runs.
      if (_playerViewController.PlayerMovementController.LockState == PlayerLockState.FullLock)
      {
        return;
      }

      _playerViewController.PlayerEquipmentController.AttackStopped();
    }
  }
}
