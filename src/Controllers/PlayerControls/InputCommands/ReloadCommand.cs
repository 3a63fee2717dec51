/*
 * Asks the equipment controller to reload, but only when the player is not fully locked and no
 * player action is currently running.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  using UnityEngine;

  internal class ReloadCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public ReloadCommand(GameManager gameManager) : base(gameManager)
    {
      _playerViewController = gameManager.DataManager.MainGameLogic.LevelManager.Player;
    }

    public override void Run(Vector2? value)
    {
      if (_playerViewController.PlayerMovementController.LockState == PlayerLockState.FullLock)
      {
        return;
      }

      // The reload is dropped, not deferred, while CurrentPlayerAction is set.
      if (_playerViewController.CurrentPlayerAction != null)
      {
        return;
      }

      _playerViewController.PlayerEquipmentController.ReloadClicked();
    }
  }
}
