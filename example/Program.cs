// The start: does the Unity player's part and no more (README.md's Start section tells how to run it).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        int stageID = args.Length > 0 ? int.Parse(args[0]) : 0;
        Host.Reset();
        GameServer server = GameServer.Start();
        Player.RegisterScenes();
        Player.BuildBoot(server.Url);

        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        bool piped = Console.IsInputRedirected;
        bool entered = false;
        string scene = null;
        while (!Host.QuitRequested)
        {
            string line;
            if (piped)
            {
                if (!lines.TryTake(out line, Timeout.Infinite)) break;
            }
            else
            {
                if (lines.IsCompleted) break;
                lines.TryTake(out line);
                Thread.Sleep(16);
            }
            List<KeyCode> keys = Player.Apply(line);
            Host.Tick();
            foreach (KeyCode key in keys) Host.ReleaseKey(key);

            if (SceneManager.GetActiveScene().name != scene)
            {
                scene = SceneManager.GetActiveScene().name;
                Console.WriteLine("[player] scene " + scene);
            }
            if (stageID != 0 && !entered && SceneManager.GetActiveScene().name == "Menu" && GameObject.Find("CanvasMenuUI") != null)
            {
                entered = true;
                MyGameEventManager.s_MyGameEventManager.m_SceneManagerControl.OnLoadScene(stageID);
            }
        }
        server.Stop();
        return 0;
    }
}
