// Stand-in for the engine's UnityEngine.GUIStyle and GUIStyleState: immediate-mode GUI style settings.
namespace UnityEngine {
    public class GUIStyleState {
        public Texture2D background { get; set; }

        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle {
        public GUIStyle() {
        }

        public GUIStyle(GUIStyle other) {
            name = other.name;
            fontSize = other.fontSize;
            normal.background = other.normal.background;
            normal.textColor = other.normal.textColor;
        }

        public string name { get; set; } = string.Empty;

        public int fontSize { get; set; }

        public GUIStyleState normal { get; set; } = new GUIStyleState();

        /// <summary>A style named by a string is the current skin's style of that name.</summary>
        public static implicit operator GUIStyle(string str) {
            return GUI.skin.GetStyle(str);
        }
    }
}
