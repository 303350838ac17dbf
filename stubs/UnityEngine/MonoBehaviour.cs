// Stand-in for the engine's UnityEngine.MonoBehaviour: a script with engine messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class MonoBehaviour : Behaviour {
        internal bool awoken;
        internal bool started;
        internal bool onEnableCalled;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override void Attach(GameObject owner) {
            base.Attach(owner);
            awoken = false;
            started = false;
            onEnableCalled = false;
            coroutines = new List<Coroutine>();
        }

        public Coroutine StartCoroutine(IEnumerator routine) {
            if (routine == null) {
                throw new NullReferenceException("routine is null");
            }
            if (!gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            EngineLoop.StartRoutine(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) {
            if (routine != null) {
                routine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine) {
            foreach (Coroutine c in coroutines.ToArray()) {
                if (c.routine == routine) {
                    c.Stop();
                }
            }
        }

        public void StopAllCoroutines() {
            foreach (Coroutine c in coroutines.ToArray()) {
                c.Stop();
            }
        }
    }
}
