// Stand-in for Unity's legacy Input manager: one frame of touches, keys, axes and mouse fed by the host or tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Backspace,
        Tab,
        Return,
        Escape,
        Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        LeftShift,
        RightShift,
        LeftControl,
        Mouse0,
        Mouse1,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly Dictionary<string, KeyCode[]> Buttons = new Dictionary<string, KeyCode[]>
        {
            ["Fire1"] = new[] { KeyCode.LeftControl, KeyCode.Mouse0 },
            ["Jump"] = new[] { KeyCode.Space },
            ["Submit"] = new[] { KeyCode.Return },
            ["Cancel"] = new[] { KeyCode.Escape },
        };

        static Touch[] touchList = new Touch[0];
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static int touchCount => touchList.Length;
        public static Touch[] touches => (Touch[])touchList.Clone();
        public static Vector3 mousePosition { get; private set; }

        public static Touch GetTouch(int index) => touchList[index];
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetButtonDown(string buttonName) =>
            Buttons.TryGetValue(buttonName, out KeyCode[] keys) && Array.Exists(keys, GetKeyDown);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(MouseKey(button));
        public static bool GetMouseButton(int button) => GetKey(MouseKey(button));

        public static void SetTouches(params Touch[] touches) => touchList = (Touch[])(touches ?? new Touch[0]).Clone();

        public static void SetKeyDown(KeyCode key)
        {
            down.Add(key);
            held.Add(key);
        }

        public static void SetKey(KeyCode key) => held.Add(key);
        public static void SetKeyUp(KeyCode key) => up.Add(key);
        public static void SetAxis(string name, float value) => axes[name] = value;

        public static void SetMouse(Vector3 position, int button = -1)
        {
            mousePosition = position;
            if (button >= 0)
            {
                SetKeyDown(MouseKey(button));
            }
        }

        internal static void EndFrame()
        {
            touchList = new Touch[0];
            down.Clear();
            held.Clear();
            up.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }

        internal static void Reset() => EndFrame();

        static KeyCode MouseKey(int button) => KeyCode.Mouse0 + button;
    }
}
