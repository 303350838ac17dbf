// Stand-in for the engine's UnityEngine.Camera: holds its projection settings, renders nothing.
namespace UnityEngine {
    public class Camera : Behaviour {
        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        /// <summary>The engine picks the first enabled camera tagged "MainCamera"; objects here carry no tags, so it is the first active camera, or null.</summary>
        public static Camera main {
            get { return Object.FindObjectOfType<Camera>(); }
        }
    }
}
