// Stand-in for the engine's UnityEngine.ParticleSystem: holds whether it plays, emits nothing.
namespace UnityEngine {
    public class ParticleSystem : Component {
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
        }

        public void Stop() {
            isPlaying = false;
        }
    }
}
