// Stand-in for the engine's UnityEngine.UI.ScrollRect: holds its scroll velocity, scrolls nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class ScrollRect : UIBehaviour {
        public Vector2 velocity { get; set; }
    }
}
