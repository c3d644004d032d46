// Stand-in for the Unity player: runs the game's scene and reads typed commands, one a line.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

namespace PlayerHost
{
    public static class Program
    {
        private const string Usage =
            "commands: show | click PATH | type PATH TEXT | wait SECONDS | mouse X Y BUTTON(0|1|up) | place PATH COMPONENT | message OBJECT METHOD TEXT | quit";

        /// <summary>
        /// PlayerHost.exe [--data DIR] [--persistent DIR] [--log-host HOST]
        /// DIR of --data holds Resources/ (default: beside the exe); --persistent is the writable
        /// folder (default: ./persistent); --log-host is the remote log host (default 127.0.0.1).
        /// </summary>
        public static int Main(string[] args)
        {
            string exeDir = AppDomain.CurrentDomain.BaseDirectory;
            string data = exeDir;
            string persistent = Path.GetFullPath("persistent");
            string logHost = "127.0.0.1";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--data": data = Path.GetFullPath(args[i + 1]); break;
                    case "--persistent": persistent = Path.GetFullPath(args[i + 1]); break;
                    case "--log-host": logHost = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }

            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                    lines.Add(line);
                lines.CompleteAdding();
            });
            reader.IsBackground = true;

            Scene.Load(data, persistent, logHost);
            // The first frames run MainScript.Start, which opens the login window, before any command.
            Scene.Wait(Scene.FrameTime * 3, true);
            Console.WriteLine("player: scene loaded; " + Usage);
            reader.Start();

            // The program ends as a player does when the code quits (Application.Quit), or at "quit" or the input's end.
            while (!Application.quitRequested)
            {
                string line;
                if (!lines.TryTake(out line))
                {
                    if (lines.IsCompleted)
                        break;
                    Scene.Wait(Scene.FrameTime, true);
                    continue;
                }
                // Unlike the Unity player, input comes in as whole text commands, and each runs
                // between frames and is followed by one frame, so at most one command takes effect
                // per frame.
                if (!Run(line.Trim()))
                    break;
                Scene.Wait(Scene.FrameTime, true);
            }
            EngineHost.Quit();
            Console.WriteLine("player: quit");
            Console.Out.Flush();
            return 0;
        }

        /// <summary>Runs one command; false ends the program.</summary>
        private static bool Run(string line)
        {
            if (line.Length == 0 || line.StartsWith("#"))
                return true;
            string[] parts = line.Split(new[] { ' ' }, 2);
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "show":
                    Console.Write(Scene.Show());
                    break;
                case "click":
                    Report(Scene.Click(rest), "click " + rest);
                    break;
                case "type":
                    {
                        string[] p = rest.Split(new[] { ' ' }, 2);
                        Report(Scene.Type(p[0], p.Length > 1 ? p[1] : ""), "type " + p[0]);
                        break;
                    }
                case "wait":
                    Scene.Wait(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture), true);
                    break;
                case "mouse":
                    {
                        string[] p = rest.Split(' ');
                        EngineHost.MousePosition = new Vector3(float.Parse(p[0]), float.Parse(p[1]), 0);
                        EngineHost.MouseButton = p.Length > 2 && p[2] != "up" ? int.Parse(p[2]) : -1;
                        break;
                    }
                case "place":
                    {
                        string[] p = rest.Split(' ');
                        Report(p.Length == 2 && Scene.Place(p[0], p[1]) != null, "place " + rest);
                        break;
                    }
                case "message":
                    {
                        string[] p = rest.Split(new[] { ' ' }, 3);
                        Report(p.Length > 1 && Scene.Message(p[0], p[1], p.Length > 2 ? p[2] : ""), "message " + rest);
                        break;
                    }
                case "quit":
                    return false;
                default:
                    Console.WriteLine("player: unknown command; " + Usage);
                    break;
            }
            Console.Out.Flush();
            return true;
        }

        private static void Report(bool done, string what)
        {
            Console.WriteLine(done ? "player: " + what : "player: no active object for " + what);
        }
    }
}
