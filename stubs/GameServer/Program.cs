// Stand-in for the game server: the command line (--port N, --data path); serves on 127.0.0.1 until killed.
using System;
using System.Threading;

namespace SollaRix.GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            string data = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port) && port >= 0 && port <= 65535) i++;
                else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else
                {
                    Console.Error.WriteLine("usage: GameServer [--port N] [--data reference-data.json]   (port 0 or none: a free port)");
                    return 2;
                }
            }
            using (var server = new GameServer(port, data))
            {
                var stopped = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stopped.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stopped.Set();
                server.Start();
                Console.WriteLine("GameServer listening on 127.0.0.1:" + server.Port);
                stopped.Wait();
            }
            return 0;
        }
    }
}
