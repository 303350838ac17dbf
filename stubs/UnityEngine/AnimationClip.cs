// Stand-in for the engine's UnityEngine.AnimationClip: a clip asset with no curves.
namespace UnityEngine {
    public class AnimationClip : Object {
        /// <summary>The clip holds no curves, so it lasts no time.</summary>
        public float length {
            get { return 0f; }
        }

        /// <summary>The clip holds no curves, so sampling changes nothing.</summary>
        public void SampleAnimation(GameObject go, float time) {
        }
    }
}
