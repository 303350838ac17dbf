// Stand-in for the engine's UnityEngine.UI.Slider: holds its value within its range; a change fires onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI {
    public class Slider : Selectable {
        [Serializable]
        public class SliderEvent : UnityEvent<float> {
        }

        private float _value;

        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue { get; set; }

        public float maxValue { get; set; } = 1f;

        /// <summary>Clamped to minValue..maxValue like the engine's; fires onValueChanged only when the value changes.</summary>
        public float value {
            get { return _value; }
            set {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (_value == v) {
                    return;
                }
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
