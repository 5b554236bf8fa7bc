// Stand-in for the game's resource server: the command line. `GameServer <folder> [port]` serves the folder until
// Ctrl+C; without a port it takes a free one.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            if (args.Length < 1 || args.Length > 2 || (args.Length == 2 && (!int.TryParse(args[1], out port) || port < 0 || port > 65535)))
            {
                Console.Error.WriteLine("usage: GameServer <folder> [port]");
                return 2;
            }
            if (!Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("no such folder: " + args[0]);
                return 2;
            }
            using (ManualResetEventSlim stop = new ManualResetEventSlim())
            using (FileServer server = new FileServer(args[0], port))
            {
                server.Start();
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                Console.WriteLine("Serving " + server.Folder + " at " + server.BaseUrl + " (Ctrl+C stops)");
                stop.Wait();
            }
            return 0;
        }
    }
}
