// Stand-in for the engine's UnityEngine.UI.Button: holds its click event; a tap invokes onClick.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI {
    public class Button : Selectable {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
}
