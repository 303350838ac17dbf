// Stand-in for the engine's UnityEngine.UI.LayoutElement: holds its size preferences (-1 = unset).
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class LayoutElement : UIBehaviour {
        public float minHeight { get; set; } = -1f;

        public float preferredHeight { get; set; } = -1f;
    }
}
