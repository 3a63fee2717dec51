/*
 * Reads Unity touches each frame and turns them into stick input for InputPlayerBinder; in
 * ManualUpdate, JoystickInputController processes its input first. A touch that begins in the left
 * half of the screen, above the bottom fifth, acts as a floating joystick. It reports its offset
 * from the start point, and null on release. A touch in the right half reports rotation as the
 * drag since its previous move, scaled by screen dpi.
 */
namespace Controllers.PlayerControls
{
  using System;

  using UnityEngine;

  public class InputController
  {
    /// <summary>
    /// A right-finger drag of this many inches gives a delta of 1 on the right stick.
    /// </summary>
    private const float InchesPerFullRotation = 3;

    [HideInInspector]
    public Vector2 LeftFingerCenter;

    [HideInInspector]
    public Vector2 RightFingerCenter;

    public InputPlayerBinder InputPlayerBinder;

    /// <summary>
    /// Invoked with the left finger's screen position on begin and move, and with null when that
    /// finger lifts.
    /// </summary>
    public Action<Vector2?> OnJoystickPositionChangedEvent;

    private KeyboardInputController _keyboardInputController;

    private JoystickInputController _joystickInputController;

    private float _pixelsPerFullRotation;

    private int _rightFingerId = -1;

    private int _leftFingerId = -1;

    public InputController()
    {
      _keyboardInputController = new KeyboardInputController();
      _joystickInputController = new JoystickInputController();

      InputPlayerBinder = new InputPlayerBinder();
      InputPlayerBinder.Initialize();

      // For example, at 326 dpi a full rotation takes 978 pixels of drag.
      _pixelsPerFullRotation = InchesPerFullRotation * Screen.dpi;
    }

    public void ManualUpdate(float deltaTime)
    {
      _joystickInputController.ProcessInput(InputPlayerBinder);
      ProcessTouches();
    }

    public void LeftAccelerateChanged(Vector2? value)
    {
      InputPlayerBinder.LeftStickChanged(value);
    }

    public void RightAccelerateChanged(Vector2 value)
    {
      InputPlayerBinder.RightStickChanged(value);
    }

    private void ProcessTouches()
    {
      for (int i = 0; i < Input.touchCount; i++)
      {
        Touch tempTouch = Input.touches[i];

        if (tempTouch.phase == TouchPhase.Began)
        {
          OnTouchBegan(tempTouch);
        }
        else if (tempTouch.phase == TouchPhase.Moved)
        {
          OnTouchMoved(tempTouch);
        }
        else if (tempTouch.phase == TouchPhase.Ended || tempTouch.phase == TouchPhase.Canceled)
        {
          OnTouchEnded(tempTouch);
        }
      }
    }

    private void OnTouchBegan(Touch touch)
    {
      Vector2 screenPos = touch.position;

      // A left-half touch in the bottom fifth is ignored entirely and no finger is tracked for it.
      if (screenPos.x < Screen.width / 2f)
      {
        //joystick zone 50% screen wide * 80% height
        if (touch.position.y > Screen.height / 5f)
        {
          _leftFingerId = touch.fingerId;
          LeftFingerCenter = touch.position;

          if (OnJoystickPositionChangedEvent != null)
          {
            OnJoystickPositionChangedEvent(touch.position);
          }
        }
      }
      else
      {
        // Any touch that begins on the right half takes over rotation and replaces a finger
        // already tracked there.
        _rightFingerId = touch.fingerId;
        RightFingerCenter = touch.position;
      }
    }

    private void OnTouchMoved(Touch touch)
    {
      if (touch.fingerId == _leftFingerId)
      {
        LeftAccelerateChanged(touch.position - LeftFingerCenter);

        if (OnJoystickPositionChangedEvent != null)
        {
          OnJoystickPositionChangedEvent(touch.position);
        }
      }

      if (touch.fingerId == _rightFingerId)
      {
        // The delta is measured from the previous move, because the center is reset right after.
        // At 978 pixels per rotation, a 489 pixel drag sends 0.5.
        RightAccelerateChanged((touch.position - RightFingerCenter) / _pixelsPerFullRotation);
        RightFingerCenter = touch.position;
      }
    }

    private void OnTouchEnded(Touch touch)
    {
      if (touch.fingerId == _leftFingerId)
      {
        _leftFingerId = -1;
        LeftAccelerateChanged(null);

        if (OnJoystickPositionChangedEvent != null)
        {
          OnJoystickPositionChangedEvent(null);
        }
      }

      if (touch.fingerId == _rightFingerId)
      {
        // Releasing the right finger only clears its id; no zero delta is sent.
        _rightFingerId = -1;
      }
    }
  }
}
