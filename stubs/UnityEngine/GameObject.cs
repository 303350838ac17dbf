// Stand-in for the engine's UnityEngine.GameObject: a named, activatable holder of components in a hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        internal bool registered;
        private bool _activeSelf = true;
        private Transform _transform;

        public GameObject() : this("New Game Object") {
        }

        public GameObject(string name) : this(name, true, false) {
            EngineLoop.Register(this, false);
        }

        public GameObject(string name, params Type[] components) : this(name, true, Array.IndexOf(components, typeof(RectTransform)) >= 0) {
            EngineLoop.Register(this, false);
            foreach (Type t in components) {
                if (!typeof(Transform).IsAssignableFrom(t)) {
                    AddComponent(t);
                }
            }
        }

        internal GameObject(string name, bool active, bool rect) {
            this.name = name;
            _activeSelf = active;
            _transform = rect ? new RectTransform() : new Transform();
            _transform.Attach(this);
            components.Add(_transform);
        }

        public Transform transform {
            get { return _transform; }
        }

        public GameObject gameObject {
            get { return this; }
        }

        public bool activeSelf {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy {
            get {
                for (Transform t = _transform; t != null; t = t.parent) {
                    if (!t.gameObject._activeSelf) {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value) {
            if (_activeSelf == value) {
                return;
            }
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            EngineLoop.ActivationChanged(this, wasActive);
        }

        public static GameObject Find(string name) {
            bool rooted = name.StartsWith("/");
            string path = rooted ? name.Substring(1) : name;
            string[] parts = path.Split('/');
            foreach (GameObject go in EngineLoop.AllObjects()) {
                if (!go.activeInHierarchy || (rooted && go.transform.parent != null)) {
                    continue;
                }
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 1; i >= 0; i--) {
                    if (t == null || t.name != parts[i]) {
                        match = false;
                        break;
                    }
                    if (i > 0) {
                        t = t.parent;
                    }
                }
                if (match && (!rooted || t.parent == null)) {
                    return go;
                }
            }
            return null;
        }

        // ---- components ----

        internal void ReplaceTransform(RectTransform rect) {
            Transform old = _transform;
            old.CopyLocalTo(rect);
            rect.Attach(this);
            rect.TakeHierarchyFrom(old);
            components[components.IndexOf(old)] = rect;
            _transform = rect;
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType) {
            if (componentType == typeof(RectTransform) || componentType == typeof(Transform)) {
                if (componentType == typeof(RectTransform) && !(_transform is RectTransform)) {
                    ReplaceTransform(new RectTransform());
                    return _transform;
                }
                return null;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true)) {
                // Only the first type named by each RequireComponent is added here, unlike Unity,
                // which also adds the second and third types the attribute can name.
                if (req.m_Type0 != null && !req.m_Type0.IsAbstract && GetComponent(req.m_Type0) == null) {
                    AddComponent(req.m_Type0);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            components.Add(c);
            EngineLoop.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type) {
            foreach (Component c in components) {
                if (type.IsInstanceOfType(c) && !c.destroyed) {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() {
            var list = new List<T>();
            Collect(list, false, true);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive) {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            var list = new List<T>();
            Collect(list, true, includeInactive);
            return list.ToArray();
        }

        public T GetComponentInParent<T>() {
            for (Transform t = _transform; t != null; t = t.parent) {
                if (!t.gameObject.activeInHierarchy) {
                    continue;
                }
                T c = t.gameObject.GetComponent<T>();
                if (c != null) {
                    return c;
                }
            }
            return default(T);
        }

        private void Collect<T>(List<T> list, bool children, bool includeInactive) {
            if (!includeInactive && !activeInHierarchy) {
                return;
            }
            foreach (Component c in components) {
                if (c is T && !c.destroyed) {
                    list.Add((T)(object)c);
                }
            }
            if (children) {
                foreach (Transform child in _transform.children) {
                    child.gameObject.Collect(list, true, includeInactive);
                }
            }
        }
    }
}
