// Stand-in for the engine's UnityEngine.SystemInfo.
namespace UnityEngine {
    public static class SystemInfo {
        public static string deviceModel {
            get { return "Stand-in Device"; }
        }
    }
}
