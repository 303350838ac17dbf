// Stand-in for the game's server: publishing a config to its content service, as DIR/cms/TYPE@VERSION.bytes.
using System;
using System.IO;
using com.torvinex.pangolin.config;
using com.torvinex.sharedlang;
using JsonFx.Json;
using raksha;

namespace GameServer {
    public static class Cms {
        /// <summary>
        /// Reads the config JSON (the baked Resources/config/TYPE.json when json is null), gives it the version and
        /// writes its raksha bytes where the content service serves them from; the file's path.
        /// </summary>
        public static string Publish(string dataDir, string type, string version, string json = null) {
            string text = File.ReadAllText(json ?? Path.Combine(UnityEngine.Resources.Root, "config", type + ".json"));
            RakshaDatabase config;
            if (type == typeof(GameConfig).Name) {
                config = JsonReader.Deserialize<GameConfig>(text);
            } else if (type == typeof(LangConfig).Name) {
                config = JsonReader.Deserialize<LangConfig>(text);
            } else {
                throw new ArgumentException("no config type " + type);
            }
            config.SetVersion(version);
            string dir = Path.Combine(dataDir, "cms");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, type + "@" + version + ".bytes");
            File.WriteAllBytes(path, config.ToBytes());
            return path;
        }
    }
}
