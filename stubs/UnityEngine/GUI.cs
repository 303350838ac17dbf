// Stand-in for the engine's UnityEngine.GUI: the immediate-mode GUI, draws nothing.
namespace UnityEngine {
    public static class GUI {
        public static GUISkin skin { get; set; } = new GUISkin();

        public static void Box(Rect position, string text, GUIStyle style) {
        }

        public static void Label(Rect position, string text, GUIStyle style) {
        }
    }
}
