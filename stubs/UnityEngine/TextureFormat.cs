// Stand-in for the engine's UnityEngine.TextureFormat: the pixel formats used, with the engine's values.
namespace UnityEngine {
    public enum TextureFormat {
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4
    }
}
