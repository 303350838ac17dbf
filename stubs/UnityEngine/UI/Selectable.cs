// Stand-in for the engine's UnityEngine.UI.Selectable: the base of the interactive controls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class Selectable : UIBehaviour {
        public bool interactable { get; set; } = true;
    }
}
