// Stand-in for the Unity engine (UnityEngine): PlayerPrefs (in memory), Screen.sleepTimeout, SleepTimeout.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Values live only in memory and are cleared on each host reset.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> s_Ints = new Dictionary<string, int>();

        static PlayerPrefs()
        {
            StandIn.Host.OnReset += () => s_Ints.Clear();
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return s_Ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static void SetInt(string key, int value)
        {
            s_Ints[key] = value;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        private static int s_SleepTimeout = SleepTimeout.SystemSetting;

        static Screen()
        {
            StandIn.Host.OnReset += () => s_SleepTimeout = SleepTimeout.SystemSetting;
        }

        public static int sleepTimeout
        {
            get { return s_SleepTimeout; }
            set { s_SleepTimeout = value; }
        }
    }
}
