// Stand-in for the Unity player: the host's part. Only example/ and tests/ call it (and stand-ins
// for their own needs); the game's scripts never do. It runs frames, feeds the input device,
// registers scene builders and prefabs, and sets the Resources folder, platform and app identifier.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        // Stand-ins with static state subscribe to clear it when the world is reset.
        public static event Action OnReset;

        // A clean world: every object destroyed, time at 0, input released, registries empty.
        public static void Reset(string scene = "Boot")
        {
            Engine.Reset(scene);
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            Application.s_Platform = RuntimePlatform.Android;
            Application.s_Identifier = "com.company.game";
            Application.s_Quit = false;
            Application.s_OpenedUrls.Clear();
            Debug.s_Logs.Clear();
            if (OnReset != null) OnReset();
        }

        public static void Tick()
        {
            Engine.Tick(FrameTime);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Tick();
        }

        // Runs frames until the condition holds; false when it does not within the time given.
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 30f)
        {
            for (float t = 0f; t < maxSeconds; t += FrameTime)
            {
                if (condition()) return true;
                Tick();
            }
            return condition();
        }

        // Runs the action at the start of the next frame (what a real service answers later).
        public static void Defer(Action action)
        {
            Engine.s_Deferred.Add(action);
        }

        public static void PressKey(KeyCode key) { Input.Queue("key:" + key, true); }
        public static void ReleaseKey(KeyCode key) { Input.Queue("key:" + key, false); }
        public static void PressButton(string name) { Input.Queue("button:" + name, true); }
        public static void ReleaseButton(string name) { Input.Queue("button:" + name, false); }
        public static void PressMouse(int button) { Input.Queue(Input.Mouse(button), true); }
        public static void ReleaseMouse(int button) { Input.Queue(Input.Mouse(button), false); }
        public static void SetAxis(string name, float value) { Input.SetAxis(name, value); }
        public static void SetJoystickNames(string[] names) { Input.s_JoystickNames = names; }

        public static void RegisterScene(string name, Action builder)
        {
            Engine.s_SceneBuilders[name] = builder;
        }

        // The prefab becomes an asset: out of every scene, never awake; Resources.Load(path) finds it.
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            prefab.m_IsAsset = true;
            prefab.m_ActiveSelf = true;
            prefab.m_Scene = null;
            Resources.s_Prefabs[path] = prefab;
        }

        public static string ResourcesFolder
        {
            get { return Resources.Folder; }
            set { Resources.s_Folder = value; }
        }

        public static RuntimePlatform Platform
        {
            get { return Application.s_Platform; }
            set { Application.s_Platform = value; }
        }

        public static string Identifier
        {
            get { return Application.s_Identifier; }
            set { Application.s_Identifier = value; }
        }

        public static bool QuitRequested { get { return Application.s_Quit; } }

        public static List<string> OpenedUrls { get { return Application.s_OpenedUrls; } }

        public static List<string> Logs { get { return Debug.s_Logs; } }
    }
}
