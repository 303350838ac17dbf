// Stand-in for the engine's UnityEngine.GUISkin: the immediate-mode GUI's named styles.
namespace UnityEngine {
    public class GUISkin : ScriptableObject {
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };

        public GUIStyle label { get; set; } = new GUIStyle { name = "label" };

        public GUIStyle GetStyle(string styleName) {
            switch (styleName.ToLowerInvariant()) {
                case "box":
                    return box;
                case "label":
                    return label;
                // For an unknown name this stub returns a new style with that name. Unity logs a
                // warning and returns GUIStyle.none instead.
                default:
                    return new GUIStyle { name = styleName };
            }
        }
    }
}
