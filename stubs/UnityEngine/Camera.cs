// Stand-in for the engine's UnityEngine.Camera: holds its projection settings, renders nothing.
namespace UnityEngine {
    public class Camera : Behaviour {
        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        /// <summary>Orthographic projection of a world point to pixels, the camera centred on the screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 local = position - transform.position;
            float pixelsPerUnit = Screen.height / (2f * orthographicSize);
            return new Vector3(Screen.width / 2f + local.x * pixelsPerUnit, Screen.height / 2f + local.y * pixelsPerUnit, local.z);
        }

        /// <summary>The engine picks the first enabled camera tagged "MainCamera"; objects here carry no tags, so it is the first active camera, or null.</summary>
        public static Camera main {
            get { return Object.FindObjectOfType<Camera>(); }
        }
    }
}
