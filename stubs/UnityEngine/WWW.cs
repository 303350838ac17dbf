// Stand-in for the engine's UnityEngine.WWW: reads file:// URLs from disk; fetches nothing over a network.
using System;
using System.IO;
using System.Net;

namespace UnityEngine {
    public class WWW {
        /// <summary>
        /// Done at once: a file:// URL gives the file's bytes (null when it is missing); any other URL
        /// gives null bytes, since the stand-in reaches no other host.
        /// </summary>
        public WWW(string url) {
            if (url.StartsWith("file://", StringComparison.Ordinal)) {
                string path = url.Substring("file://".Length);
                if (File.Exists(path)) {
                    bytes = File.ReadAllBytes(path);
                }
            }
            isDone = true;
        }

        public bool isDone { get; private set; }

        public byte[] bytes { get; private set; }

        /// <summary>URL-encodes as UTF-8, with spaces as '+', like the engine.</summary>
        public static string EscapeURL(string s) {
            return WebUtility.UrlEncode(s);
        }
    }
}
