// Stand-in for the engine's UnityEngine.Coroutine: a running IEnumerator stepped once per frame.
using System.Collections;

namespace UnityEngine {
    public sealed class Coroutine : YieldInstruction {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;

        // What the routine waits on after its last step.
        internal int resumeFrame;
        internal float resumeTime;
        internal bool endOfFrame;
        internal Coroutine child;
        internal CustomYieldInstruction custom;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Stop() {
            done = true;
            owner.coroutines.Remove(this);
        }
    }
}
