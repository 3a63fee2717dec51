/*
 * Shows the map panel on the player's game screen on every run, with no lock or vehicle check; the
 * input value is ignored.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  using UnityEngine;

  public class OpenMapCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public OpenMapCommand(GameManager gameManager)
      : base(gameManager)
    {
      _playerViewController = gameManager.DataManager.MainGameLogic.LevelManager.Player;
    }

    public override void Run(Vector2? value)
    {
      _playerViewController.PlayerUiController.GameScreenView.MapPanel.Show();
    }
  }
}
