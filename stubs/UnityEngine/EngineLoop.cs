// Stand-in for the engine's player loop: the live objects, lifecycle messages, coroutines, end-of-frame destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    /// <summary>Driven by the player: one RunFrame call is one frame of simulated 1/60 s.</summary>
    public static class EngineLoop {
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _running = new List<Coroutine>();
        private static readonly List<Object> _destroyNow = new List<Object>();
        private static readonly List<KeyValuePair<Object, float>> _destroyLater = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();
        private static bool _inEndOfFrame;

        internal static string pendingScene;

        /// <summary>The live objects that have no parent.</summary>
        public static GameObject[] Roots() {
            return _objects.FindAll(g => g.transform.parent == null).ToArray();
        }

        internal static GameObject[] AllObjects() {
            return _objects.ToArray();
        }

        /// <summary>One frame: scene load, Start, Update, coroutines, trigger contacts, LateUpdate, end-of-frame waits, destruction, time.</summary>
        public static void RunFrame() {
            if (pendingScene != null) {
                string scene = pendingScene;
                pendingScene = null;
                SceneManager.Load(scene);
            }

            bool again = true;
            while (again) {
                again = false;
                foreach (MonoBehaviour b in _behaviours.ToArray()) {
                    if (!b.started && b.isActiveAndEnabled && !b.destroyed) {
                        b.started = true;
                        again = true;
                        object r = Send(b, "Start");
                        IEnumerator routine = r as IEnumerator;
                        if (routine != null) {
                            b.StartCoroutine(routine);
                        }
                    }
                }
            }

            // Unity also sends FixedUpdate on each fixed physics step, but this loop never sends
            // FixedUpdate.
            Each("Update");
            foreach (Coroutine c in _running.ToArray()) {
                if (Ready(c) && !c.endOfFrame) {
                    Step(c);
                }
            }
            // Here physics and its trigger contacts run after Update and the coroutines. In Unity,
            // the physics step and its trigger messages come before Update in the frame.
            Physics2D.Step();
            Each("LateUpdate");

            _inEndOfFrame = true;
            foreach (Coroutine c in _running.ToArray()) {
                if (c.endOfFrame && !c.done && c.resumeFrame <= Time.frameCount) {
                    Step(c);
                }
            }
            _inEndOfFrame = false;
            _running.RemoveAll(c => c.done);

            for (int i = _destroyLater.Count - 1; i >= 0; i--) {
                if (_destroyLater[i].Value <= Time.time) {
                    _destroyNow.Add(_destroyLater[i].Key);
                    _destroyLater.RemoveAt(i);
                }
            }
            Object[] doomed = _destroyNow.ToArray();
            _destroyNow.Clear();
            foreach (Object o in doomed) {
                DestroyNow(o);
            }

            Time.Advance();
        }

        /// <summary>Sends OnApplicationQuit to every live script, as the engine does when the app closes.</summary>
        public static void Quit() {
            foreach (MonoBehaviour b in _behaviours.ToArray()) {
                if (!b.destroyed) {
                    Send(b, "OnApplicationQuit");
                }
            }
        }

        private static void Each(string message) {
            foreach (MonoBehaviour b in _behaviours.ToArray()) {
                if (b.started && !b.destroyed && b.isActiveAndEnabled) {
                    Send(b, message);
                }
            }
        }

        internal static object Send(MonoBehaviour b, string message, params object[] args) {
            MethodInfo m = Find(b.GetType(), message, args.Length);
            if (m == null) {
                return null;
            }
            try {
                return m.Invoke(b, args);
            } catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        private static MethodInfo Find(Type type, string message, int argCount) {
            string key = type.FullName + ":" + message;
            MethodInfo found;
            if (_messages.TryGetValue(key, out found)) {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (m.Name == message && m.GetParameters().Length == argCount && !m.IsAbstract) {
                        found = m;
                        break;
                    }
                }
                if (found != null) {
                    break;
                }
            }
            _messages[key] = found;
            return found;
        }

        // ---- objects and lifecycle ----

        internal static void Register(GameObject go, bool withChildren) {
            Mark(go, withChildren);
            Refresh(go);
        }

        private static void Mark(GameObject go, bool withChildren) {
            if (!go.registered) {
                go.registered = true;
                _objects.Add(go);
            }
            if (withChildren) {
                foreach (Transform child in go.transform.children) {
                    Mark(child.gameObject, true);
                }
            }
        }

        internal static void ComponentAdded(Component c) {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && c.gameObject.registered) {
                Apply(b);
            }
        }

        internal static void ActivationChanged(GameObject go, bool wasActive) {
            if (go.registered && wasActive != go.activeInHierarchy) {
                Refresh(go);
            }
        }

        internal static void ParentChanged(GameObject go, bool wasActive) {
            ActivationChanged(go, wasActive);
        }

        internal static void EnabledChanged(Behaviour behaviour) {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b != null && b.gameObject.registered) {
                Apply(b);
            }
        }

        private static void Refresh(GameObject go) {
            foreach (Component c in go.components.ToArray()) {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null) {
                    Apply(b);
                }
            }
            if (!go.activeInHierarchy) {
                foreach (Component c in go.components.ToArray()) {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null) {
                        b.StopAllCoroutines();
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) {
                Refresh(child.gameObject);
            }
        }

        private static void Apply(MonoBehaviour b) {
            if (b.destroyed) {
                return;
            }
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken) {
                b.awoken = true;
                _behaviours.Add(b);
                Send(b, "Awake");
                if (b.destroyed) {
                    return;
                }
                active = b.gameObject.activeInHierarchy;
            }
            bool should = b.awoken && b.EnabledFlag && active;
            if (should && !b.onEnableCalled) {
                b.onEnableCalled = true;
                Send(b, "OnEnable");
            } else if (!should && b.onEnableCalled) {
                b.onEnableCalled = false;
                Send(b, "OnDisable");
            }
        }

        internal static void QueueDestroy(Object obj, float t) {
            if (t > 0f) {
                _destroyLater.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            } else if (!obj.destroyPending) {
                obj.destroyPending = true;
                _destroyNow.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj) {
            if (ReferenceEquals(obj, null) || obj.destroyed) {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null) {
                if (go.activeInHierarchy) {
                    Disable(go);
                }
                DestroyTree(go);
                go.transform.SetParentRaw(null);
                return;
            }
            Component c = obj as Component;
            if (c is Transform) {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (c != null) {
                DestroyComponent(c, true);
                c.gameObject.components.Remove(c);
                return;
            }
            obj.destroyed = true;
        }

        private static void Disable(GameObject go) {
            foreach (Component c in go.components.ToArray()) {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.onEnableCalled && !b.destroyed) {
                    b.onEnableCalled = false;
                    Send(b, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) {
                Disable(child.gameObject);
            }
        }

        private static void DestroyTree(GameObject go) {
            foreach (Transform child in go.transform.children.ToArray()) {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.components.ToArray()) {
                DestroyComponent(c, false);
            }
            go.destroyed = true;
            _objects.Remove(go);
        }

        private static void DestroyComponent(Component c, bool disable) {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !b.destroyed) {
                if (disable && b.onEnableCalled) {
                    b.onEnableCalled = false;
                    Send(b, "OnDisable");
                }
                b.StopAllCoroutines();
                if (b.awoken) {
                    Send(b, "OnDestroy");
                }
                _behaviours.Remove(b);
            }
            c.destroyed = true;
        }

        // ---- coroutines ----

        internal static void StartRoutine(Coroutine c) {
            _running.Add(c);
            Step(c);
        }

        private static bool Ready(Coroutine c) {
            if (c.done || c.resumeFrame > Time.frameCount) {
                return false;
            }
            if (c.child != null && !c.child.done) {
                return false;
            }
            if (c.custom != null && c.custom.keepWaiting) {
                return false;
            }
            return Time.time >= c.resumeTime;
        }

        private static void Step(Coroutine c) {
            if (c.done) {
                return;
            }
            if (c.owner.destroyed) {
                c.done = true;
                return;
            }
            bool more;
            try {
                more = c.routine.MoveNext();
            } catch (Exception e) {
                Debug.LogException(e);
                more = false;
            }
            if (c.done) {
                return;
            }
            if (!more) {
                c.Stop();
                foreach (Coroutine parent in _running.ToArray()) {
                    if (parent.child == c && !parent.endOfFrame && Ready(parent)) {
                        Step(parent);
                    }
                }
                return;
            }

            object y = c.routine.Current;
            c.resumeFrame = Time.frameCount + 1;
            c.resumeTime = 0f;
            c.endOfFrame = false;
            c.child = null;
            c.custom = null;
            if (y is WaitForSeconds) {
                c.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
            } else if (y is WaitForEndOfFrame) {
                c.endOfFrame = true;
                c.resumeFrame = _inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
            } else if (y is Coroutine) {
                c.child = (Coroutine)y;
            } else if (y is CustomYieldInstruction) {
                c.custom = (CustomYieldInstruction)y;
            } else if (y is IEnumerator) {
                Coroutine child = new Coroutine(c.owner, (IEnumerator)y);
                c.owner.coroutines.Add(child);
                c.child = child;
                StartRoutine(child);
            }
        }
    }
}
