namespace Controllers.PlayerControls
{
  using System.Collections.Generic;

  using Controllers.PlayerControls.InputCommands;

  using UnityEngine;

  /// <summary>
  /// Creates the commands and sends each input to the one it belongs to: the left stick to moving, the right
  /// stick to rotating, and each button of the game screen to the command of the button's name.
  /// </summary>
  public class InputPlayerBinder
  {
    private readonly Dictionary<string, BaseCommand> _buttonCommands = new Dictionary<string, BaseCommand>();

    private BaseCommand _moveCommand;

    private BaseCommand _rotateCommand;

    public void Initialize()
    {
      GameManager gameManager = GameManager.Instance;
      _moveCommand = new MoveCommand(gameManager);
      _rotateCommand = new RotateCommand(gameManager);
      _buttonCommands["Jump"] = new JumpCommand(gameManager);
      _buttonCommands["Run"] = new RunCommand(gameManager);
      _buttonCommands["StopRun"] = new StopRunCommand(gameManager);
      _buttonCommands["Attack"] = new StartAttackCommand(gameManager);
      _buttonCommands["StopAttack"] = new StopAttackCommand(gameManager);
      _buttonCommands["Reload"] = new ReloadCommand(gameManager);
      _buttonCommands["Aim"] = new ManualAimCommand(gameManager);
      _buttonCommands["Use"] = new UseCommand(gameManager);
      _buttonCommands["PickUp"] = new GetItemFromGroundCommand(gameManager);
      _buttonCommands["Inventory"] = new OpenInventoryCommand(gameManager);
      _buttonCommands["Craft"] = new OpenCraftCommand(gameManager);
      _buttonCommands["Equipment"] = new OpenEquipmentCommand(gameManager);
      _buttonCommands["Map"] = new OpenMapCommand(gameManager);
      _buttonCommands["CharacterStats"] = new OpenCharacterStatsCommand(gameManager);
      _buttonCommands["Shop"] = new OpenShopCommand(gameManager);
    }

    public void LeftStickChanged(Vector2? value)
    {
      _moveCommand.Run(value);
    }

    public void RightStickChanged(Vector2 value)
    {
      _rotateCommand.Run(value);
    }

    public void ButtonPressed(string buttonName)
    {
      _buttonCommands[buttonName].Run(null);
    }
  }
}
