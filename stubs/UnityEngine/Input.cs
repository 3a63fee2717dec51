// Stand-in for Unity's legacy Input manager: one frame of touches, keys and axes fed by the host or tests.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Space,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] touchList = new Touch[0];
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static int touchCount => touchList.Length;
        public static Touch[] touches => (Touch[])touchList.Clone();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        public static void SetTouches(params Touch[] touches) => touchList = (Touch[])(touches ?? new Touch[0]).Clone();

        public static void SetKeyDown(KeyCode key) => down.Add(key);
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void EndFrame()
        {
            // Each Step starts with no touch, key or axis. Unlike Unity, a finger or axis that is
            // still held must be set again for every Step.
            touchList = new Touch[0];
            down.Clear();
            axes.Clear();
        }

        internal static void Reset() => EndFrame();
    }
}
