// Stand-in for the engine's UnityEngine.Material: holds named textures, shades nothing.
using System.Collections.Generic;

namespace UnityEngine {
    public class Material : Object {
        private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        /// <summary>A blank material, as the resource loader gives for art.</summary>
        internal Material() {
        }

        public Material(Material source) {
            _textures = new Dictionary<string, Texture>(source._textures);
            name = source.name;
        }

        /// <summary>Null when the material has no texture of that name.</summary>
        public Texture GetTexture(string name) {
            Texture texture;
            _textures.TryGetValue(name, out texture);
            return texture;
        }
    }
}
