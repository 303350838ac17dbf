// Stand-in for the engine's UnityEngine.RectOffset: edge offsets of a rectangle.
namespace UnityEngine {
    public class RectOffset {
        public int left { get; set; }
        public int right { get; set; }

        public int horizontal {
            get { return left + right; }
        }
    }
}
