// Stand-in for the engine's UnityEngine.KeyCode: the keys the code names.
namespace UnityEngine {
    public enum KeyCode {
        Tab = 9,
        Escape = 27,
        B = 98,
        I = 105,
        K = 107,
        N = 110,
        O = 111
    }
}
