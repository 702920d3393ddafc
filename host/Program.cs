/*
 * Drives the Engine from a script on standard input. Main starts it with the base directory, a
 * save folder under the working directory and a 1334 by 750 size, registers scenes and loads
 * LoadingScene. It then echoes each remaining line with "> " and hands it to Run as space-split
 * words. Run maps the first word to one Engine call and returns false to end the loop, on quit or
 * once Application.isQuitting is set; end of input also ends it.
 */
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
                // Blank lines and lines starting with # are skipped without an echo, so a script
                // can carry comments.
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) break;
            }
        }

        /// <summary>
        /// The invariant culture makes "0.5" parse the same under any locale; unlike IsNumber, F
        /// throws on text it cannot read.
        /// </summary>
        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
        static bool IsNumber(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        /// <summary>
        /// Joins the words from index from to the end with single spaces, so "click Canvas/Play
        /// Button" gives "Canvas/Play Button"; runs of spaces in the input collapse to one.
        /// </summary>
        static string Rest(string[] c, int from) => string.Join(" ", c, from, c.Length - from);

        // drag X1 Y1 X2 Y2, where either end may be an object path instead (the first one without
        // spaces): drag PATH X2 Y2, drag X1 Y1 PATH, drag PATH PATH.
        static void Drag(string[] c)
        {
            // A point is taken only when both following words parse as numbers. Example: "drag 10
            // 20 Panel/Item" gives fromPoint true and to = 3, but toPoint false because c.Length
            // is 4, not 5, so the path overload gets "Panel/Item". With "drag A/B 5 6", fromPoint
            // is false, to = 2, and c.Length 4 equals to + 2, so toPoint is true.
            bool fromPoint = c.Length > 2 && IsNumber(c[1]) && IsNumber(c[2]);
            int to = fromPoint ? 3 : 2;
            bool toPoint = c.Length == to + 2 && IsNumber(c[to]) && IsNumber(c[to + 1]);
            if (fromPoint && toPoint) Engine.Drag(F(c[1]), F(c[2]), F(c[3]), F(c[4]));
            else if (fromPoint) Engine.Drag(F(c[1]), F(c[2]), Rest(c, to));
            else if (toPoint) Engine.Drag(c[1], F(c[to]), F(c[to + 1]));
            else Engine.Drag(c[1], Rest(c, to));
        }

        static bool Run(string[] c)
        {
            // c[0] always exists, because Main drops empty lines before splitting; a missing
            // argument, as in "frames" alone, throws.
            switch (c[0])
            {
                case "frames":
                    // Runs N frames one after another; an N of 0 or less runs none.
                    for (int i = 0, n = int.Parse(c[1]); i < n; i++) Engine.Frame();
                    break;
                case "wait":
                    Engine.Seconds(F(c[1]));
                    break;
                case "world":
                    Console.Write(Engine.World());
                    break;
                case "ui":
                    Console.Write(Engine.UI());
                    break;
                case "click":
                    Engine.Click(Rest(c, 1));
                    break;
                case "press":
                    Engine.Press(Rest(c, 1));
                    break;
                case "tap":
                    // A point is tapped only with exactly two numeric words; anything else, even
                    // "tap 5", is passed on as an object path.
                    if (c.Length == 3 && IsNumber(c[1]) && IsNumber(c[2])) Engine.Tap(F(c[1]), F(c[2]));
                    else Engine.Tap(Rest(c, 1));
                    break;
                case "drag":
                    Drag(c);
                    break;
                case "key":
                    // KeyCode names match ignoring case, so "key space" works; an unknown name
                    // throws.
                    Engine.Key(Enum.Parse<KeyCode>(c[1], true));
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
            // Any command, not only quit, ends the loop if the Engine set Application.isQuitting
            // while it ran.
            return !Application.isQuitting;
        }
    }
}
