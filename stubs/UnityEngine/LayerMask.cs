// Stand-in for the engine's UnityEngine.LayerMask: layer names to layer numbers.
using System.Collections.Generic;

namespace UnityEngine {
    public struct LayerMask {
        // The engine's built-in layers; the stand-in has no project layer settings.
        private static readonly Dictionary<string, int> Layers = new Dictionary<string, int> {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        /// <summary>-1 for a name that is not a layer, like the engine.</summary>
        public static int NameToLayer(string layerName) {
            int layer;
            return Layers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }
}
