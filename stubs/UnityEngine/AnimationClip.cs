// Stand-in for the engine's UnityEngine.AnimationClip: a clip asset with no curves.
namespace UnityEngine {
    public class AnimationClip : Object {
        /// <summary>The clip holds no curves, so sampling changes nothing.</summary>
        public void SampleAnimation(GameObject go, float time) {
        }
    }
}
