// Stand-in for the engine's UnityEngine.Animation: holds its default clip, animates nothing.
namespace UnityEngine {
    public class Animation : Behaviour {
        public AnimationClip clip { get; set; }
    }
}
