// Stand-in for the engine's UnityEngine.Application: the platform and folders are what the player sets.
using System.IO;

namespace UnityEngine {
    public static class Application {
        private static string _persistentDataPath = Path.Combine(Path.GetTempPath(), "pangolin-player");

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static bool isEditor {
            get { return false; }
        }

        public static bool isPlaying {
            get { return true; }
        }

        public static string persistentDataPath {
            get { return _persistentDataPath; }
            set {
                _persistentDataPath = value;
                PlayerPrefs.Reload();
            }
        }

        public static string temporaryCachePath {
            get { return Path.Combine(_persistentDataPath, "cache"); }
        }

        public static string dataPath {
            get { return System.AppContext.BaseDirectory; }
        }

        public static string identifier {
            get { return "com.torvinex.pangolin"; }
        }

        public static string unityVersion {
            get { return "stand-in"; }
        }

        public static int targetFrameRate { get; set; }

        public static NetworkReachability internetReachability {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>No browser here: the address is written to the log.</summary>
        /// <summary>The URL last handed to OpenURL (what the device would open); null before any.</summary>
        public static string LastOpenedURL { get; private set; }

        public static void OpenURL(string url) {
            LastOpenedURL = url;
            Debug.Log("OpenURL: " + url);
        }
    }
}
