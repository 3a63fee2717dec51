/*
 * Routes the player's stick and button input to commands that Initialize creates, so Initialize
 * must run before any input arrives. On each left-stick change, the command set is picked from
 * what the player is in: a car, a boat, or on foot. Right-stick rotation is dropped while in a
 * vehicle, and buttons look up their command by name.
 */
namespace Controllers.PlayerControls
{
  using System.Collections.Generic;

  using Controllers.PlayerControls.InputCommands;

  using UnityEngine;

  /// <summary>
  /// Creates the commands and sends each input to the one it belongs to: the left stick to moving, or in a car
  /// or boat to its throttle (y) and steering (x) in stick units, the right stick to rotating on foot, and each
  /// button of the game screen to the command of the button's name.
  /// </summary>
  public class InputPlayerBinder
  {
    /// <summary>
    /// Keys are the game screen's button names; a name not registered here makes ButtonPressed
    /// throw, since it uses the dictionary indexer.
    /// </summary>
    private readonly Dictionary<string, BaseCommand> _buttonCommands = new Dictionary<string, BaseCommand>();

    private BaseCommand _moveCommand;

    private BaseCommand _rotateCommand;

    private BaseCommand[] _carCommands;

    /// <summary>
    /// Like the car pair, both boat commands run on every left-stick change with the same scaled
    /// value.
    /// </summary>
    private BaseCommand[] _boatCommands;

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
      _buttonCommands["CarLights"] = new ChangeCarLightStateCommand(gameManager);
      _buttonCommands["CarFuel"] = new FuelCarCommand(gameManager);
      _buttonCommands["ExitCar"] = new ExitCarCommand(gameManager);
      _buttonCommands["ExitBoat"] = new ExitBoatCommand(gameManager);
      _buttonCommands["RotateBoat"] = new RotateToNormalBoatCommand(gameManager);
      _carCommands = new BaseCommand[] { new MoveCarCommand(gameManager), new RotateCarCommand(gameManager) };
      _boatCommands = new BaseCommand[] { new MoveBoatCommand(gameManager), new RotateBoatCommand(gameManager) };
    }

    public void LeftStickChanged(Vector2? value)
    {
      var interaction = GameManager.Instance.DataManager.MainGameLogic.LevelManager.Player.WorldInteractionController;
      // A car is checked before a boat, so if both views are set, the car commands win.
      BaseCommand[] commands = interaction.CarViewController != null ? _carCommands
        : interaction.SceneBoatViewController != null ? _boatCommands : new[] { _moveCommand };
      // Walking gets the raw offset, while vehicle commands get it divided by 100 /
      // pixelSizeAdjustment, the factor the pad input is multiplied by. With pixelSizeAdjustment 2
      // the factor is 50, so an offset of (25, 50) becomes (0.5, 1). A null release stays null,
      // because arithmetic on Vector2? yields null.
      Vector2? stick = commands[0] == _moveCommand ? value : value / (100 / GameManager.Instance.DisplayManager.UIRoot.pixelSizeAdjustment);
      foreach (var command in commands)
      {
        // A null value from a released stick is passed on unchanged to each command in the set.
        command.Run(stick);
      }
    }

    public void RightStickChanged(Vector2 value)
    {
      var interaction = GameManager.Instance.DataManager.MainGameLogic.LevelManager.Player.WorldInteractionController;
      // Rotation runs on foot only; in a car or boat the right stick's input is ignored.
      if (interaction.CarViewController == null && interaction.SceneBoatViewController == null)
      {
        _rotateCommand.Run(value);
      }
    }

    public void ButtonPressed(string buttonName)
    {
      // Buttons carry no value, so each command runs with null.
      _buttonCommands[buttonName].Run(null);
    }
  }
}
