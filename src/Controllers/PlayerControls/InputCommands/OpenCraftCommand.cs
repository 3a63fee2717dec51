/*
 * Opens the craft panel while the player is not in a car, closing the player inventory first if it
 * is showing. No lock state is checked, so this also works under a full lock.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  public class OpenCraftCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public OpenCraftCommand(GameManager gameManager)
      : base(gameManager)
    {
      _playerViewController = gameManager.DataManager.MainGameLogic.LevelManager.Player;
    }

    public override void Run(UnityEngine.Vector2? value)
    {
      if (_playerViewController.WorldInteractionController.CarViewController == null)
      {
        _playerViewController.PlayerUiController.GameScreenView.ClosePlayerInventoryIfShowing();
        _playerViewController.PlayerUiController.GameScreenView.CraftPanel.Show();
      }
    }
  }
}
