// Stand-in for the engine's UnityEngine.WaitForSeconds: waits simulated (scaled) time.
namespace UnityEngine {
    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }
}
