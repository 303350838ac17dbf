// Stand-in for the engine's UnityEngine.Input: no keyboard; one touch (mouse button 0) that the player holds or lifts.
namespace UnityEngine {
    public static class Input {
        private static bool _held;
        private static int _changedFrame = -1;

        public static bool multiTouchEnabled { get; set; }

        public static Vector3 mousePosition { get; set; }

        /// <summary>The player's touch: down from the current frame on, or lifted. Not part of the engine's API.</summary>
        public static void SetTouch(bool held) {
            if (_held != held) {
                _held = held;
                _changedFrame = Time.frameCount;
            }
        }

        public static bool GetKey(KeyCode key) {
            return false;
        }

        public static bool GetKeyDown(KeyCode key) {
            return false;
        }

        public static bool GetMouseButton(int button) {
            return button == 0 && _held;
        }

        public static bool GetMouseButtonDown(int button) {
            return button == 0 && _held && _changedFrame == Time.frameCount;
        }

        public static bool GetMouseButtonUp(int button) {
            return button == 0 && !_held && _changedFrame == Time.frameCount;
        }
    }
}
