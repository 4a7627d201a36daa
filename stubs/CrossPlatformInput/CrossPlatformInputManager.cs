// Stand-in for Unity Standard Assets' CrossPlatformInput: CrossPlatformInputManager's virtual buttons and axes (mobile input).
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private class VirtualButton
        {
            public bool m_Pressed;
            public int m_PressedFrame = -1;
            public int m_ReleasedFrame = -1;
        }

        private static readonly Dictionary<string, VirtualButton> s_Buttons = new Dictionary<string, VirtualButton>();
        private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        static CrossPlatformInputManager()
        {
            StandIn.Host.OnReset += Clear;
        }

        private static void Clear()
        {
            s_Buttons.Clear();
            s_Axes.Clear();
        }

        // Virtual buttons are created on first use, as the mobile input does.
        private static VirtualButton Button(string name)
        {
            VirtualButton b;
            if (!s_Buttons.TryGetValue(name, out b))
            {
                b = new VirtualButton();
                s_Buttons.Add(name, b);
            }
            return b;
        }

        public static void SetButtonDown(string name)
        {
            VirtualButton b = Button(name);
            if (b.m_Pressed) return;
            b.m_Pressed = true;
            b.m_PressedFrame = Time.frameCount;
        }

        public static void SetButtonUp(string name)
        {
            VirtualButton b = Button(name);
            if (!b.m_Pressed) return;
            b.m_Pressed = false;
            b.m_ReleasedFrame = Time.frameCount;
        }

        public static bool GetButton(string name)
        {
            return Button(name).m_Pressed;
        }

        // Down and Up last the frame they were set in.
        public static bool GetButtonDown(string name)
        {
            // Here Down and Up are true in the same frame they were set. In the Standard Assets
            // class, both read true one frame later, in the frame after the press or release.
            return Button(name).m_PressedFrame == Time.frameCount;
        }

        public static bool GetButtonUp(string name)
        {
            return Button(name).m_ReleasedFrame == Time.frameCount;
        }

        public static void SetAxis(string name, float value)
        {
            s_Axes[name] = value;
        }

        public static void SetAxisZero(string name)
        {
            s_Axes[name] = 0f;
        }

        public static float GetAxis(string name)
        {
            float v;
            if (!s_Axes.TryGetValue(name, out v))
            {
                v = 0f;
                s_Axes.Add(name, v);
            }
            return v;
        }
    }
}
