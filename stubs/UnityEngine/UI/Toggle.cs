// Stand-in for the engine's UnityEngine.UI.Toggle: holds its state; setting isOn fires onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI {
    public class Toggle : Selectable {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> {
        }

        private bool _isOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>Fires onValueChanged only when the value changes, like the engine.</summary>
        public bool isOn {
            get { return _isOn; }
            set {
                if (_isOn == value) {
                    return;
                }
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
