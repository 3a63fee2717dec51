namespace Controllers.PlayerControls.InputCommands
{
  /// <summary>
  /// One thing the player can do, run with the input's value (a stick offset, or null).
  /// </summary>
  public abstract class BaseCommand
  {
    protected GameManager _gameManager;

    protected BaseCommand(GameManager gameManager)
    {
      _gameManager = gameManager;
    }

    public abstract void Run(UnityEngine.Vector2? value);
  }
}
