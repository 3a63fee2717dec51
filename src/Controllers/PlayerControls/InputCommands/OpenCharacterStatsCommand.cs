/*
 * Shows the character stats dialog by name through the inherited game manager's display manager,
 * with no lock check.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using UnityEngine;

  public class OpenCharacterStatsCommand: BaseCommand
  {
    public OpenCharacterStatsCommand(GameManager gameManager) : base(gameManager)
    {
      
    }

    public override void Run(Vector2? value)
    {
      _gameManager.DisplayManager.ShowDialogView("CharacterStatsPanel");
    }
  }
}
