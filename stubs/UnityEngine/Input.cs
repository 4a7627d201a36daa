// Stand-in for the Unity engine (UnityEngine): the Input device, fed by the host. A press or release
// the host makes takes effect at the next frame; Down and Up last that one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Reads held, pressed and released controls from sets that BeginFrame fills from the host's
    /// queued presses; axes are plain values set by the host.
    /// </summary>
    public static class Input
    {
        private static HashSet<string> s_Held = new HashSet<string>();
        private static HashSet<string> s_Down = new HashSet<string>();
        private static HashSet<string> s_Up = new HashSet<string>();
        private static List<KeyValuePair<string, bool>> s_Pending = new List<KeyValuePair<string, bool>>();
        private static Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        internal static string[] s_JoystickNames = new string[0];

        internal static void Queue(string control, bool pressed)
        {
            s_Pending.Add(new KeyValuePair<string, bool>(control, pressed));
        }

        internal static void SetAxis(string axis, float value)
        {
            s_Axes[axis] = value;
        }

        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            foreach (KeyValuePair<string, bool> p in s_Pending)
            {
                if (p.Value && s_Held.Add(p.Key)) s_Down.Add(p.Key);
                if (!p.Value && s_Held.Remove(p.Key)) s_Up.Add(p.Key);
            }
            s_Pending.Clear();
        }

        internal static void Reset()
        {
            s_Held.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_Pending.Clear();
            s_Axes.Clear();
            s_JoystickNames = new string[0];
        }

        private static string Key(KeyCode key) { return "key:" + key; }
        private static string Button(string name) { return "button:" + name; }
        internal static string Mouse(int button) { return "mouse:" + button; }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(Key(key)); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(Key(key)); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(Key(key)); }

        public static bool GetButton(string buttonName) { return s_Held.Contains(Button(buttonName)); }
        public static bool GetButtonDown(string buttonName) { return s_Down.Contains(Button(buttonName)); }
        public static bool GetButtonUp(string buttonName) { return s_Up.Contains(Button(buttonName)); }

        public static float GetAxis(string axisName)
        {
            float v;
            // An axis never set reads 0 here, with no smoothing; Unity throws for an axis not set
            // up in the Input Manager and smooths keyboard axes.
            return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static bool GetMouseButton(int button) { return s_Held.Contains(Mouse(button)); }

        public static bool anyKey { get { return s_Held.Count > 0; } }

        public static string[] GetJoystickNames() { return (string[])s_JoystickNames.Clone(); }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0, Mouse1, Mouse2,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
    }
}
