// Stand-in for the engine's UnityEngine.Bounds: an axis-aligned box.
namespace UnityEngine {
    public struct Bounds {
        private readonly Vector3 _size;

        public Bounds(Vector3 center, Vector3 size) {
            _size = size;
        }

        public Vector3 size {
            get { return _size; }
        }
    }
}
