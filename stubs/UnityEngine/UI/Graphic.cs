// Stand-in for the engine's UnityEngine.UI.Graphic: holds its colour and material, draws nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public abstract class Graphic : UIBehaviour {
        private Color _color = Color.white;
        private static Material _defaultMaterial;
        private Material _material;

        public virtual Color color {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>Like the engine: with none set, the graphic gives the shared default material.</summary>
        public virtual Material material {
            get { return _material ?? (_defaultMaterial ?? (_defaultMaterial = new Material())); }
            set { _material = value; }
        }

        public RectTransform rectTransform {
            get { return GetComponent<RectTransform>(); }
        }
    }
}
