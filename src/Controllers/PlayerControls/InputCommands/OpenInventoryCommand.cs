/*
 * Opens the player inventory interaction panel with its inbox while the player is not in a car. It
 * closes the craft panel first if that panel is showing, mirroring OpenCraftCommand.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  using UnityEngine;

  public class OpenInventoryCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public OpenInventoryCommand(GameManager gameManager)
      : base(gameManager)
    {
      _playerViewController = gameManager.DataManager.MainGameLogic.LevelManager.Player;
    }

    public override void Run(Vector2? value)
    {
      if (_playerViewController.WorldInteractionController.CarViewController == null)
      {
        _playerViewController.PlayerUiController.GameScreenView.CloseCraftPanelIfShowing();
        _playerViewController.PlayerUiController.GameScreenView.PlayerInventoryInteractionPanel.ShowWithInbox();
      }   
    }
  }
}
