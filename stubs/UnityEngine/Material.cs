// Stand-in for the engine's UnityEngine.Material: holds named textures and colours, shades nothing.
using System.Collections.Generic;

namespace UnityEngine {
    public class Material : Object {
        private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        /// <summary>A blank material, as the resource loader gives for art.</summary>
        internal Material() {
        }

        public Material(Material source) {
            _textures = new Dictionary<string, Texture>(source._textures);
            _colors = new Dictionary<string, Color>(source._colors);
            name = source.name;
        }

        public void SetTexture(string name, Texture value) {
            _textures[name] = value;
        }

        public void SetColor(string name, Color value) {
            _colors[name] = value;
        }

        /// <summary>Null when the material has no texture of that name.</summary>
        public Texture GetTexture(string name) {
            Texture texture;
            _textures.TryGetValue(name, out texture);
            return texture;
        }
    }
}
