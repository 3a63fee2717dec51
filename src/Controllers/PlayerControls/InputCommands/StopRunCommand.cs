/*
 * Turns run mode off on every run, with no lock or water check, so this call is never skipped.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;

  using UnityEngine;

  public class StopRunCommand : BaseCommand
  {
    private PlayerMovementController _playerMovementController;

    public StopRunCommand(GameManager gameManager)
      : base(gameManager)
    {
      _playerMovementController = gameManager.DataManager.MainGameLogic.LevelManager.Player.PlayerMovementController;
    }

    public override void Run(Vector2? value)
    {
      _playerMovementController.SetRunMode(false);
    }
  }
}
