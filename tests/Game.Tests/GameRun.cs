using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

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

        /// <summary>
        /// The home menu of a run, with the tutorial kept off so that it covers nothing.
        /// </summary>
        public static StrategyGameProfile StartHome(string saveFolder = null)
        {
            Start("LoadingScene", saveFolder);
            GuideManager.GuideStarts = false;
            Frames(10);
            return StrategyGameData.Instance.profile;
        }

        public static string TopView() => Singleton<ContextManager>.Instance.PeekStackTopView();

        public static Transform UI(string path) => GameObject.FindWithTag("UIRoot").transform.Find(path);

        public static string TextAt(string path) => UI(path).GetComponent<Text>().text;

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Engine.Frame();
        }
    }
}
