// Stand-in for the engine's UnityEngine.Input: no keyboard, mouse or touches; every query answers "not pressed".
namespace UnityEngine {
    public static class Input {
        public static bool multiTouchEnabled { get; set; }

        public static Vector3 mousePosition {
            get { return Vector3.zero; }
        }

        public static bool GetKey(KeyCode key) {
            return false;
        }

        public static bool GetKeyDown(KeyCode key) {
            return false;
        }

        public static bool GetMouseButton(int button) {
            return false;
        }

        public static bool GetMouseButtonDown(int button) {
            return false;
        }

        public static bool GetMouseButtonUp(int button) {
            return false;
        }
    }
}
