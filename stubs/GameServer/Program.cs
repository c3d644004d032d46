// Stand-in for the game's login/game server: the command-line host.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        private const string Usage = "usage: GameServer.exe [--port N] [--socket-port N] [--script FILE] [--files DIR]";

        public static int Main(string[] args)
        {
            int port = 8080;
            int socketPort = 9899;
            string scriptPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "default.txt");
            string filesFolder = null;
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--port":
                            port = int.Parse(args[++i]);
                            break;
                        case "--socket-port":
                            socketPort = int.Parse(args[++i]);
                            break;
                        case "--script":
                            scriptPath = args[++i];
                            break;
                        case "--files":
                            filesFolder = Path.GetFullPath(args[++i]);
                            break;
                        case "-h":
                        case "--help":
                            Console.WriteLine(Usage);
                            return 0;
                        default:
                            Console.Error.WriteLine("unknown argument: " + args[i]);
                            Console.Error.WriteLine(Usage);
                            return 2;
                    }
                }
            }
            catch (Exception)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            GameServerStandIn server;
            try
            {
                server = new GameServerStandIn(port, File.ReadAllText(scriptPath), socketPort);
                server.FilesFolder = filesFolder;
                server.Start();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("game server stand-in: " + e.Message);
                return 1;
            }

            Console.WriteLine("game server stand-in: http://127.0.0.1:" + port + "/ and tcp 127.0.0.1:" + socketPort);
            Console.WriteLine("reply script: " + Path.GetFullPath(scriptPath));
            Console.WriteLine("type 'reload' to re-read the script, 'quit' (or close standard input) to stop");
            Console.Out.Flush();

            ManualResetEvent done = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                done.Set();
            };
            Thread input = new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = Console.In.ReadLine()) != null)
                    {
                        line = line.Trim();
                        if (line == "quit")
                        {
                            break;
                        }
                        if (line == "reload")
                        {
                            try
                            {
                                server.LoadScript(File.ReadAllText(scriptPath));
                                Console.WriteLine("script reloaded");
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("script not reloaded: " + e.Message);
                            }
                            Console.Out.Flush();
                        }
                    }
                }
                catch (Exception)
                {
                }
                done.Set();
            });
            input.IsBackground = true;
            input.Start();

            done.WaitOne();
            server.Stop();
            Console.WriteLine("game server stand-in stopped");
            Console.Out.Flush();
            return 0;
        }
    }
}
