// Stand-in for the engine's UnityEngine.Gizmos: editor scene-view drawing, draws nothing.
namespace UnityEngine {
    public static class Gizmos {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) {
        }
    }
}
