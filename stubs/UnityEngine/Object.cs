// Stand-in for the engine's UnityEngine.Object: names, destruction (a destroyed object equals null), cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        private static int _nextId;

        private int _id = ++_nextId;
        private string _name;

        internal bool destroyed;
        internal bool destroyPending;

        public string name {
            get {
                Component c = this as Component;
                return c != null && c.gameObject != null ? c.gameObject.name : _name;
            }
            set {
                Component c = this as Component;
                if (c != null && c.gameObject != null) {
                    c.gameObject.name = value;
                } else {
                    _name = value;
                }
            }
        }

        public HideFlags hideFlags { get; set; }

        public override string ToString() {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other) {
            Object o = other as Object;
            if (other != null && ReferenceEquals(o, null)) {
                return false;
            }
            return Same(this, o);
        }

        public override int GetHashCode() {
            return _id;
        }

        private static bool Same(Object a, Object b) {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object a, Object b) {
            return Same(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !Same(a, b);
        }

        public static implicit operator bool(Object o) {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        // ---- destruction ----

        public static void Destroy(Object obj) {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t) {
            if (!obj) {
                return;
            }
            EngineLoop.QueueDestroy(obj, t);
        }

        [Obsolete("use Object.Destroy instead.")]
        public static void DestroyObject(Object obj) {
            Destroy(obj, 0f);
        }

        public static void DestroyImmediate(Object obj) {
            if (!obj) {
                return;
            }
            EngineLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) {
                go.transform.root.gameObject.keptOnLoad = true;
            }
        }

        // ---- finding ----

        public static T FindObjectOfType<T>() where T : Object {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type) {
            foreach (GameObject go in EngineLoop.AllObjects()) {
                if (type == typeof(GameObject) || type.IsAssignableFrom(typeof(GameObject))) {
                    if (go.activeInHierarchy) {
                        return go;
                    }
                    continue;
                }
                if (!go.activeInHierarchy) {
                    continue;
                }
                Component c = go.GetComponent(type);
                if (c != null) {
                    return c;
                }
            }
            return null;
        }

        // ---- cloning ----

        public static T Instantiate<T>(T original) where T : Object {
            return (T)Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object {
            return (T)Clone(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object {
            return (T)Clone(original, parent, worldPositionStays, null, null);
        }

        private static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation) {
            if (!original) {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) {
                // An asset (sprite, text, ...): a plain field-by-field copy.
                Object copy = (Object)original.MemberwiseClone();
                copy.ResetIdentity(original._name + "(Clone)");
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map) {
                if (pair.Value is Component) {
                    RemapFields(pair.Value, map);
                }
            }
            root.name = source.name + "(Clone)";

            Transform t = root.transform;
            t.SetParent(parent, worldPositionStays);
            if (position.HasValue) {
                t.position = position.Value;
            }
            if (rotation.HasValue) {
                t.rotation = rotation.Value;
            }
            EngineLoop.Register(root, true);

            return original is GameObject ? root : map[original];
        }

        private void ResetIdentity(string newName) {
            _id = ++_nextId;
            _name = newName;
            destroyed = false;
            destroyPending = false;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map) {
            GameObject copy = new GameObject(source.name, source.activeSelf, source.transform is RectTransform);
            map[source] = copy;
            foreach (Component c in source.components) {
                Component cc;
                if (c is Transform) {
                    cc = copy.transform;
                    ((Transform)c).CopyLocalTo((Transform)cc);
                } else {
                    // Every field is copied here, serialized or not, unlike Unity, which gives the
                    // clone only its serialized fields and leaves the others at their initial
                    // values.
                    cc = (Component)c.MemberwiseClone();
                    cc.ResetIdentity(null);
                    cc.Attach(copy);
                    copy.components.Add(cc);
                }
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children) {
                GameObject cg = CloneTree(child.gameObject, map);
                cg.transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        private static void RemapFields(object target, Dictionary<Object, Object> map) {
            for (Type t = target.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType) {
                if (t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform)) {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) {
                        f.SetValue(target, null);
                        continue;
                    }
                    object value = f.GetValue(target);
                    object mapped = Remap(value, map, 0);
                    if (!ReferenceEquals(mapped, value)) {
                        f.SetValue(target, mapped);
                    }
                }
            }
        }

        /// <summary>A class the engine would copy by value: it or a base of it is [Serializable].</summary>
        private static bool IsSerializable(Type type) {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
                if ((t.Attributes & TypeAttributes.Serializable) != 0) {
                    return true;
                }
            }
            return false;
        }

        private static object Remap(object value, Dictionary<Object, Object> map, int depth) {
            // Values nested deeper than six levels are shared with the original rather than copied
            // in this stub, while Unity's serializer copies nested data down to ten levels.
            if (value == null || depth > 6) {
                return value;
            }
            Object o = value as Object;
            if (o != null) {
                Object c;
                return map.TryGetValue(o, out c) ? c : value;
            }
            Type type = value.GetType();
            if (value is Delegate) {
                return null;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && typeof(Delegate).IsAssignableFrom(type.GetGenericArguments()[0])) {
                // Listeners added at run time are not part of the copy, as in the engine.
                return Activator.CreateInstance(type);
            }
            if (type.IsArray) {
                Array a = (Array)((Array)value).Clone();
                for (int i = 0; i < a.Length; i++) {
                    a.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
                }
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) {
                    copy.Add(Remap(item, map, depth + 1));
                }
                return copy;
            }
            if (type.IsClass && type.Assembly != typeof(object).Assembly && IsSerializable(type)) {
                object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        object v = f.GetValue(copy);
                        object m = Remap(v, map, depth + 1);
                        if (!ReferenceEquals(m, v)) {
                            f.SetValue(copy, m);
                        }
                    }
                }
                return copy;
            }
            return value;
        }
    }
}
