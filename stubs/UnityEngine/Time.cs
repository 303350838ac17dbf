// Stand-in for the engine's UnityEngine.Time: simulated time, a fixed 1/60 s per frame.
namespace UnityEngine {
    /// <summary>
    /// Time advances a fixed 1/60 s per frame here, while Unity measures real elapsed time.
    /// </summary>
    public static class Time {
        private const float FrameSeconds = 1f / 60f;

        private static float _timeScale = 1f;

        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        public static float deltaTime {
            get { return FrameSeconds * _timeScale; }
        }

        public static float unscaledDeltaTime {
            get { return FrameSeconds; }
        }

        public static float timeScale {
            get { return _timeScale; }
            set { _timeScale = value; }
        }

        internal static void Advance() {
            frameCount++;
            time += deltaTime;
            realtimeSinceStartup += FrameSeconds;
        }
    }
}
