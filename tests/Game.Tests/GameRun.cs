using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game the way the host does: the Engine on the shipped data, the host's scene
    /// builders, then a scene; each run saves into its own folder unless one is handed in.
    /// </summary>
    public static class GameRun
    {
        public static string NewSaveFolder() => Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        public static string Start(string scene, string saveFolder = null)
        {
            saveFolder ??= NewSaveFolder();
            Engine.Output = Environment.GetEnvironmentVariable("GAME_LOG") != null ? Console.Out : TextWriter.Null;
            Engine.Start(AppContext.BaseDirectory, saveFolder, 1334, 750);
            Host.Scenes.Register();
            Engine.LoadScene(scene);
            return saveFolder;
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Engine.Frame();
        }
    }
}
