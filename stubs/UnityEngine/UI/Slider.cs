// Stand-in for the engine's UnityEngine.UI.Slider: holds its value within its range.
namespace UnityEngine.UI {
    public class Slider : Selectable {
        private float _value;

        public float minValue { get; set; }

        public float maxValue { get; set; } = 1f;

        /// <summary>Clamped to minValue..maxValue like the engine's.</summary>
        public float value {
            get { return _value; }
            set { _value = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}
