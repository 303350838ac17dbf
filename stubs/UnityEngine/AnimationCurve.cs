// Stand-in for the engine's UnityEngine.AnimationCurve: a curve with no keys (nothing here adds any).
using System;

namespace UnityEngine {
    [Serializable]
    public class AnimationCurve {
        /// <summary>A curve without keys evaluates to 0, as in the engine.</summary>
        public float Evaluate(float time) {
            return 0f;
        }
    }
}
