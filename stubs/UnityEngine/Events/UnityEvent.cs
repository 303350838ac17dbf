// Stand-in for the engine's UnityEngine.Events.UnityEvent: the prefab's persistent calls and a list of runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
    [Serializable]
    public class UnityEvent {
        /// <summary>A call set up in the prefab: a method with no arguments on an object of the prefab.</summary>
        [Serializable]
        private class PersistentCall {
            public Object target;
            public string methodName;
        }

        private readonly List<PersistentCall> _persistent = new List<PersistentCall>();
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        /// <summary>What the engine reads from the prefab; the resource loader sets it. Not part of the engine's API.</summary>
        internal void AddPersistentCall(Object target, string methodName) {
            _persistent.Add(new PersistentCall { target = target, methodName = methodName });
        }

        public void AddListener(UnityAction call) {
            _listeners.Add(call);
        }

        public void RemoveAllListeners() {
            _listeners.Clear();
        }

        public void Invoke() {
            foreach (PersistentCall call in _persistent.ToArray()) {
                if (call.target != null) {
                    call.target.GetType().GetMethod(call.methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(call.target, null);
                }
            }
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

        public void Invoke(T0 arg0) {
            foreach (UnityAction<T0> call in _listeners.ToArray()) {
                call(arg0);
            }
        }
    }
}
