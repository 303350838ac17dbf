// Stand-in for the engine's UnityEngine.Screen: a fixed portrait phone screen.
namespace UnityEngine {
    /// <summary>
    /// Size and dpi are fixed at 1080x1920 and 440 here, whereas Unity reports the real display.
    /// </summary>
    public static class Screen {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static float dpi { get; private set; } = 440f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
