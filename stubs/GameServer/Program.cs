// Stand-in for the game's server: the command that runs it on 127.0.0.1 until it is stopped (Ctrl-C).
using System;
using System.IO;
using System.Threading;

namespace GameServer {
    public static class Program {
        public static int Main(string[] args) {
            int port = 8000;
            string data = Path.Combine(Path.GetTempPath(), "pangolin-server");
            string[] publish = null;
            for (int i = 0; i < args.Length; i++) {
                if (args[i] == "--port" && i + 1 < args.Length) {
                    port = int.Parse(args[++i]);
                } else if (args[i] == "--data" && i + 1 < args.Length) {
                    data = args[++i];
                } else if (args[i] == "--publish-config" && i + 2 < args.Length) {
                    // --publish-config TYPE VERSION [JSON]: writes the config for the content service, then ends.
                    publish = new[] { args[i + 1], args[i + 2], i + 3 < args.Length && !args[i + 3].StartsWith("--") ? args[i + 3] : null };
                    i += publish[2] == null ? 2 : 3;
                }
            }
            if (publish != null) {
                Console.WriteLine("server: published " + Cms.Publish(data, publish[0], publish[1], publish[2]));
                return 0;
            }

            Server.Start(port, data, Console.WriteLine);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
