/*
 * Forwards a pick-up-from-ground input to the player's world interaction controller as a button
 * click, unless the player is fully locked.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  public class GetItemFromGroundCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public GetItemFromGroundCommand(GameManager gameManager)
      : base(gameManager)
    {
      _playerViewController = gameManager.DataManager.MainGameLogic.LevelManager.Player;
    }

    public override void Run(UnityEngine.Vector2? value)
    {
      // Only a full lock blocks this command; other lock states fall through.
      if (_playerViewController.PlayerMovementController.LockState == PlayerLockState.FullLock)
      {
        return;
      }

      _playerViewController.WorldInteractionController.GetItemFromGroundButtonClicked();
    }
  }
}
