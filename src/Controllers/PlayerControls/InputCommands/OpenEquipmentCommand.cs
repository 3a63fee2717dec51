/*
 * Opens the player inventory interaction panel, set up as the equipment view, but only while the
 * player is not in a car.
 */
namespace Controllers.PlayerControls.InputCommands
{
  using Controllers.Characters.PlayerControllers;
  using static Controllers.MainManagers.ModelsManager;

  using UI.GameUi.GameInventory;
  using UnityEngine;

  public class OpenEquipmentCommand : BaseCommand
  {
    private PlayerViewController _playerViewController;

    public OpenEquipmentCommand(GameManager gameManager)
      : base(gameManager)
    {
      _playerViewController = gameManager.DataManager.MainGameLogic.LevelManager.Player;
    }

    public override void Run(UnityEngine.Vector2? value)
    {
      if (_playerViewController.WorldInteractionController.CarViewController == null)
      {
        var panel = _playerViewController.PlayerUiController.GameScreenView.PlayerInventoryInteractionPanel;
        // Parameters are passed by key. custom_panel names the panel to embed, custom_view_data
        // comes from the equipment_panel entry of ModelsData's CustomPanelViews, and
        // panel_buttons_state selects the equipment layout of the right button block.
        panel.ShowWithParams(new System.Collections.Generic.Dictionary<string, object>
                                 {
                                   { "custom_panel", "PlayerEquipmentPanel" }, 
                                   { "custom_view_data", ModelsData.CustomPanelViews["equipment_panel"] }, 
                                   { "panel_buttons_state", PlayerInventoryRightButtonBlockState.EquipmentPanel }
                                 });
      }
    }
  }
}
