// Stand-in for the engine's UnityEngine.Random.
namespace UnityEngine {
    public static class Random {
        private static readonly System.Random _random = new System.Random();

        public static float value {
            get { return (float)_random.NextDouble(); }
        }

        /// <summary>Min inclusive, max inclusive.</summary>
        public static float Range(float min, float max) {
            return min + (float)_random.NextDouble() * (max - min);
        }

        /// <summary>Min inclusive, max exclusive (min when max is not above it).</summary>
        public static int Range(int min, int max) {
            return max > min ? _random.Next(min, max) : min;
        }
    }
}
