// Stand-in for the Unity engine (UnityEngine.Input, KeyCode): reports what the host set (EngineHost.SetMouse/SetKey); Down/Up are relative to the previous frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only None and Escape exist here; Unity's KeyCode names every key and also gives Escape the
    /// value 27.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static Vector3 mouse;
        internal static bool[] buttons = new bool[3], lastButtons = new bool[3];
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttons[button] && !lastButtons[button]; }
        public static bool GetMouseButtonUp(int button) { return !buttons[button] && lastButtons[button]; }
        public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }

        internal static void EndFrame()
        {
            buttons.CopyTo(lastButtons, 0);
            lastKeys = new HashSet<KeyCode>(keys);
        }

        internal static void Reset()
        {
            mouse = Vector3.zero;
            buttons = new bool[3]; lastButtons = new bool[3];
            keys.Clear(); lastKeys.Clear();
        }
    }
}
