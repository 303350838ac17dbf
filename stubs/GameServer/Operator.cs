// Stand-in for the game's server: what its operator sets (maintenance, the oldest client served, banned accounts, the league boss), kept in DIR/operator.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer {
    /// <summary>
    /// Read again for every message, so an edit of DIR/operator.json takes effect while the server runs; no file sets
    /// nothing. For example <c>{"Maintenance": true}</c>, <c>{"ClientVersion": "1.36"}</c>, <c>{"LatestVersion": "1.36"}</c>, <c>{"Banned": ["00000001"]}</c>.
    /// </summary>
    public class Operator {
        public const string FileName = "operator.json";

        /// <summary>The gateway is down for maintenance: it serves no call and closes each connection after its reply.</summary>
        public bool Maintenance { get; set; }
        /// <summary>The oldest client version served; a game or content call from an older client is told it is out of date. Empty: any.</summary>
        public string ClientVersion { get; set; }
        /// <summary>The latest client version released: an older client still served is told of it in each game call's reply (an optional upgrade). Empty: none.</summary>
        public string LatestVersion { get; set; }
        /// <summary>The clides of the banned accounts: their game and content calls are answered with error 8025.</summary>
        public List<string> Banned { get; set; } = new List<string>();
        /// <summary>The race score of the league boss the rooms carry (an entry with clide "BOSS"); 0: no boss in any room.</summary>
        public long LeagueBossScore { get; set; }

        public static Operator Read(string dataDir) {
            string path = Path.Combine(dataDir, FileName);
            return File.Exists(path) ? JsonSerializer.Deserialize<Operator>(File.ReadAllText(path)) : new Operator();
        }

        public void Write(string dataDir) {
            Directory.CreateDirectory(dataDir);
            File.WriteAllText(Path.Combine(dataDir, FileName), JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
