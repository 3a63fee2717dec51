namespace Controllers.PlayerControls
{
  using UnityEngine;

  /// <summary>
  /// A game pad's sticks: the left one as the movement stick, in the same thumb offset a full touch push gives,
  /// and the right one as rotation, one full rotation a second at full tilt.
  /// </summary>
  public class JoystickInputController
  {
    private bool _leftStickHeld;

    public void ProcessInput(InputPlayerBinder binder)
    {
      var left = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
      if (left.sqrMagnitude > 0f)
      {
        _leftStickHeld = true;
        binder.LeftStickChanged(left * (100 / GameManager.Instance.DisplayManager.UIRoot.pixelSizeAdjustment));
      }
      else if (_leftStickHeld)
      {
        _leftStickHeld = false;
        binder.LeftStickChanged(null);
      }

      var right = new Vector2(Input.GetAxis("RightHorizontal"), Input.GetAxis("RightVertical"));
      if (right.sqrMagnitude > 0f)
      {
        binder.RightStickChanged(right * Time.deltaTime);
      }
    }
  }
}
