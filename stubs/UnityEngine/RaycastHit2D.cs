// Stand-in for the engine's UnityEngine.RaycastHit2D: one hit of a 2D ray query.
namespace UnityEngine {
    public struct RaycastHit2D {
        public Collider2D collider { get; internal set; }

        public Vector2 point { get; internal set; }

        public float distance { get; internal set; }

        public Transform transform {
            get { return collider != null ? collider.transform : null; }
        }
    }
}
