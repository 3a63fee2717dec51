namespace Controllers.PlayerControls
{
  /// <summary>
  /// The keyboard's input, which InputController creates; it reads no key yet.
  /// </summary>
  public class KeyboardInputController
  {
  }
}
