// Stand-in for the engine's UnityEngine.Events.UnityEvent: a list of runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
    [Serializable]
    public class UnityEvent {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) {
            _listeners.Add(call);
        }

        public void RemoveListener(UnityAction call) {
            _listeners.Remove(call);
        }

        public void RemoveAllListeners() {
            _listeners.Clear();
        }

        public void Invoke() {
            // A copy, so a listener may add or remove listeners while the event runs.
            foreach (UnityAction call in _listeners.ToArray()) {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) {
            _listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call) {
            _listeners.Remove(call);
        }

        public void RemoveAllListeners() {
            _listeners.Clear();
        }

        public void Invoke(T0 arg0) {
            foreach (UnityAction<T0> call in _listeners.ToArray()) {
                call(arg0);
            }
        }
    }
}
