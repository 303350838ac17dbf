// Stand-in for the engine's UnityEngine.GUIContent: what an immediate-mode GUI element shows.
namespace UnityEngine {
    public class GUIContent {
        public static GUIContent none = new GUIContent();
    }
}
