using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The host's start: registers a build action per scene, then loads Main as the player would.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// Starts the game afresh: every object of an earlier boot goes, progress and settings are
        /// read from dataDir (when given) and Main is loaded (its Start runs on the first frame).
        /// </summary>
        public static void Boot(string dataDir = null)
        {
            Host.Reset();
            // A new process starts with the game's static fields as their initializers leave them:
            // empty collections, no event handlers, singletons or timestamps of an earlier boot.
            foreach (Type type in typeof(SceneLoader).Assembly.GetTypes())
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsLiteral && !field.IsInitOnly && !type.ContainsGenericParameters)
                    {
                        object value = field.GetValue(null);
                        field.SetValue(null, value is ICollection && !(value is Array) ? Activator.CreateInstance(value.GetType()) : null);
                    }
                }
            }
            if (dataDir != null)
            {
                Application.persistentDataPath = dataDir;
            }
            // The engine's own layers (Default, Ignore Raycast, UI) are there; the game's follow.
            string[] layers = { "Ground", "Deadly", "OneWay", "Water", "Item", "Bubble", "Canvas" };
            layers.CopyTo(Host.layerNames, 8);
            Assets.Create();
            Host.RegisterScene("Main", MainScene.Build);
            Host.RegisterScene("Splash", SplashScene.Build);
            Host.RegisterScene("Menu", MenuScene.Build);
            Host.RegisterScene("Settings", SettingsScene.Build);
            Host.RegisterScene("LevelSelect", LevelSelectScene.Build);
            Host.RegisterScene("Level", LevelScene.Build);
            Host.RegisterScene("Base", BaseScene.Build);
            Host.RegisterScene("Pause", PauseScene.Build);
            Host.RegisterScene("Completion", CompletionScene.Build);
            Host.RegisterScene("Comic", ComicScene.Build);
            Host.RegisterScene("Builder", BuilderScene.Build);
            SceneManager.LoadScene("Main");
        }
    }
}
