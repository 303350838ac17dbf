// Stand-in for the engine's UnityEngine.RuntimePlatform: the platforms the code names.
namespace UnityEngine {
    public enum RuntimePlatform {
        IPhonePlayer = 8,
        Android = 11,
        WebGLPlayer = 17,
        WP8Player = 18
    }
}
