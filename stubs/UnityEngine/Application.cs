// Stand-in for the Unity engine (UnityEngine): Debug and Application. Debug writes to the console;
// Quit and OpenURL are recorded for the host (no browser, no network).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        internal static List<string> s_Logs = new List<string>();

        private static void Write(string level, object message)
        {
            string text = level + (message == null ? "Null" : message.ToString());
            s_Logs.Add(text);
            Console.WriteLine(text);
        }

        public static void Log(object message) { Write(string.Empty, message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxEditor = 16,
    }

    public static class Application
    {
        internal static RuntimePlatform s_Platform = RuntimePlatform.Android;
        /// <summary>
        /// Fixed here; Unity returns the application's bundle identifier from the player settings.
        /// </summary>
        internal static string s_Identifier = "com.company.game";
        internal static bool s_Quit;
        internal static List<string> s_OpenedUrls = new List<string>();

        public static RuntimePlatform platform { get { return s_Platform; } }

        public static string identifier { get { return s_Identifier; } }

        public static bool isEditor
        {
            get
            {
                return s_Platform == RuntimePlatform.OSXEditor || s_Platform == RuntimePlatform.WindowsEditor || s_Platform == RuntimePlatform.LinuxEditor;
            }
        }

        public static void Quit()
        {
            s_Quit = true;
            Debug.Log("Application.Quit");
        }

        public static void OpenURL(string url)
        {
            s_OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL " + url);
        }
    }
}
