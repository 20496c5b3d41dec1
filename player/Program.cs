// The start: does the Unity player's part. It registers the scene builders, loads the first
// scene (Loader) like the phone does, runs frames and feeds touches and keys from commands.
using System;
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = Path.Combine(Path.GetTempPath(), "cartheroes-data");
            string script = null;
            string scene = "Loader";
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--data": data = args[++i]; break;
                    case "--platform": Host.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i]); break;
                    case "--script": script = args[++i]; break;
                    // The scene to open first, as the editor plays the open scene (e.g. TestScene).
                    case "--scene": scene = args[++i]; break;
                    default:
                        Console.Error.WriteLine("usage: Player [--data DIR] [--platform WindowsPlayer] [--script FILE] [--scene NAME]");
                        return 2;
                }
            }
            Directory.CreateDirectory(data);
            Host.PersistentDataPath = data;
            Scenes.Registry.RegisterAll();
            Application.LoadLevel(scene);

            TextReader input = script == null ? Console.In : new StreamReader(script);
            Commands commands = new Commands();
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (!commands.Run(line))
                    break;
            }
            return 0;
        }
    }
}
