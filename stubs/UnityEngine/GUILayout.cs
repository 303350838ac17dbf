// Stand-in for the engine's UnityEngine.GUILayout: the auto-layout immediate-mode GUI, draws nothing.
namespace UnityEngine {
    public static class GUILayout {
        public static void BeginArea(Rect screenRect, GUIContent content, GUIStyle style) {
        }

        public static void EndArea() {
        }

        public static void Label(string text) {
        }
    }
}
