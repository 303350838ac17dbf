// Stand-in for the game's server: the command that runs it on 127.0.0.1 until it is stopped (Ctrl-C).
using System;
using System.IO;
using System.Threading;

namespace GameServer {
    public static class Program {
        public static int Main(string[] args) {
            int port = 8000;
            string data = Path.Combine(Path.GetTempPath(), "pangolin-server");
            for (int i = 0; i < args.Length; i++) {
                if (args[i] == "--port" && i + 1 < args.Length) {
                    port = int.Parse(args[++i]);
                } else if (args[i] == "--data" && i + 1 < args.Length) {
                    data = args[++i];
                }
            }

            Server.Start(port, data, Console.WriteLine);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
