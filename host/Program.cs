// Stands in for the Unity player: points the game at its servers, sets the data folders, registers the scene layouts,
// loads the first scene and runs frames, fed by the input commands read from standard input.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string server = "127.0.0.1:18777";
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".space-strategy");
            string scene = "GCenter";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--server")
                {
                    server = args[i + 1];
                }
                else if (args[i] == "--data")
                {
                    data = args[i + 1];
                }
                else if (args[i] == "--scene")
                {
                    scene = args[i + 1];
                }
            }
            Start(server, data, scene);
            Commands commands = new Commands(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null && commands.Run(line))
            {
            }
            Application.Quit();
            Console.WriteLine("exceptions: " + EngineHost.Exceptions.Count);
            return 0;
        }

        /// <summary>
        /// Everything the player does before the first frame: the addresses, the folders, the scenes, the first scene loading.
        /// </summary>
        public static void Start(string server, string data, string scene = "GCenter")
        {
            UniverseSystemInfo.balanser = "http://" + server + "/";
            UniverseSystemInfo.PayServer = "http://" + server;
            UniverseSystemInfo.serverIP = server;
            Directory.CreateDirectory(data);
            string assets = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            EngineHost.SetFolders(data, AppContext.BaseDirectory, assets);
            BaseScene.Resources();
            EngineHost.RegisterScene("GCenter", Scenes.GCenter);
            EngineHost.RegisterScene("Adapter", Scenes.Adapter);
            EngineHost.RegisterScene("Base", BaseScene.Layout);
            EngineHost.RegisterScene("Demo", DemoScene.Layout);
            EngineHost.RegisterScene("Battlefield", DemoScene.Battlefield);
            Application.LoadLevel(scene);
            EngineHost.Step();
        }
    }
}
