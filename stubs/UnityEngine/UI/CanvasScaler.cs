// Stand-in for the engine's UnityEngine.UI.CanvasScaler: holds its reference resolution.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class CanvasScaler : UIBehaviour {
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
    }
}
