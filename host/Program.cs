using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start: plays Unity's part. It starts the Engine, loads the first scene and then reads
    /// commands from standard input, one a line, printing what the Engine read-outs show.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Engine.Start(AppContext.BaseDirectory, Path.Combine(Directory.GetCurrentDirectory(), "save"), 1334, 750);
            Scenes.Register();
            Engine.LoadScene("LoadingScene");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) break;
            }
        }

        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static bool Run(string[] c)
        {
            switch (c[0])
            {
                case "frames":
                    for (int i = 0, n = int.Parse(c[1]); i < n; i++) Engine.Frame();
                    break;
                case "wait":
                    Engine.Seconds(F(c[1]));
                    break;
                case "world":
                    Console.Write(Engine.World());
                    break;
                case "scene":
                    Engine.LoadScene(c[1]);
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("unknown command: " + c[0]);
                    break;
            }
            return !Application.isQuitting;
        }
    }
}
