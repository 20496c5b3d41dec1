// Runs the game for the tests as the player does: the engine and the game's statics reset, a
// fresh data folder (or the same one, for a restart), the scene builders registered and the
// Loader scene loaded.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class Play
    {
        static bool registered;

        public static string NewData()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cartheroes-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Starts the game at the Loader scene; returns the data folder.</summary>
        public static string Start(string data = null, RuntimePlatform platform = RuntimePlatform.Android, string scene = "Loader")
        {
            Host.Output = null;
            Host.Reset();
            ResetStatics();
            if (!registered)
            {
                Player.Scenes.Registry.RegisterAll();
                registered = true;
            }
            data = data ?? NewData();
            Host.PersistentDataPath = data;
            Host.Platform = platform;
            Application.LoadLevel(scene);
            return data;
        }

        /// <summary>Starts the game and runs it until the title menu is the current scene.</summary>
        public static string ToTitleMenu(string data = null)
        {
            data = Start(data);
            Until(() => IsCurrent(SceneType.TitleMenu));
            return data;
        }

        /// <summary>The scene names SceneManager loads for each SceneType (a levels map adds its world number).</summary>
        static readonly string[] sceneNames = { "Loader", "TitleMenu", "Store", "Gameplay", "VideoPlayer", "WorldsMap", "Map" };

        /// <summary>The scene asked for has loaded and told SceneManager it is ready.</summary>
        public static bool IsCurrent(SceneType scene)
        {
            return SceneManager.Instance != null && SceneManager.Instance.CurrentSceneType == scene
                && Application.loadedLevelName.StartsWith(sceneNames[(int)scene])
                && SceneManager.Instance.CurrentScene != null && SceneManager.Instance.CurrentScene.gameObject.activeInHierarchy;
        }

        /// <summary>Runs frames until the condition holds; fails after that many seconds of game.</summary>
        public static void Until(Func<bool> condition, float seconds = 30)
        {
            for (float t = 0; t < seconds; t += Host.FrameTime)
            {
                if (condition())
                    return;
                Host.Step();
            }
            throw new TimeoutException("still waiting after " + seconds + " s; last lines:\n" + string.Join("\n", Host.Log.Skip(Math.Max(0, Host.Log.Count - 30))));
        }

        /// <summary>
        /// The game's statics go back to their start, as in a new process: singletons, flags and
        /// static events.
        /// </summary>
        static void ResetStatics()
        {
            foreach (Type type in typeof(GameController).Assembly.GetTypes())
            {
                if (type.ContainsGenericParameters)
                    continue;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.IsLiteral || field.IsInitOnly)
                        continue;
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
        }
    }
}
