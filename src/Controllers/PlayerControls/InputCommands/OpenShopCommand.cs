/*
 * Shows the in-game shop panel by name through the display manager, ignoring the input value.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using UnityEngine;

  internal class OpenShopCommand : BaseCommand
  {
    public OpenShopCommand(GameManager gameManager)
      : base(gameManager)
    {
    }

    public override void Run(Vector2? value)
    {
      _gameManager.DisplayManager.ShowPanelView("IngameShopPanel");
    }
  }
}
