// Stand-in for the engine's UnityEngine.Renderer: holds its materials and enabled state, draws nothing.
namespace UnityEngine {
    public class Renderer : Component {
        private Material _material;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial { get; set; }

        /// <summary>
        /// Like the engine: the first read gives this renderer its own copy of the shared material;
        /// setting it replaces the renderer's material.
        /// </summary>
        public Material material {
            get {
                if (_material == null) {
                    _material = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
                    sharedMaterial = _material;
                }
                return _material;
            }
            set {
                _material = value;
                sharedMaterial = value;
            }
        }
    }
}
