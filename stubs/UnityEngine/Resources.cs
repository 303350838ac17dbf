// Stand-in for the engine's UnityEngine.Resources: data files from Resources/, blank art, placeholder prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
    public static class Resources {
        private static readonly string[] TextExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv" };
        private const int FillDepth = 3;

        private static string _root;
        private static Dictionary<string, string> _prefabTypes;
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        /// <summary>The Resources folder; by default the one beside Pangolin.csproj above the current or program folder.</summary>
        public static string Root {
            get {
                if (_root == null) {
                    _root = FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory);
                }
                return _root;
            }
            set {
                _root = value;
                _prefabTypes = null;
                _loaded.Clear();
            }
        }

        private static string FindRoot(string start) {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent) {
                if (File.Exists(Path.Combine(d.FullName, "Pangolin.csproj"))) {
                    return Path.Combine(d.FullName, "Resources");
                }
            }
            return null;
        }

        public static Object Load(string path) {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance) {
            string key = path + "|" + systemTypeInstance.FullName;
            Object found;
            if (_loaded.TryGetValue(key, out found)) {
                return found;
            }
            found = Create(path, systemTypeInstance);
            _loaded[key] = found;
            return found;
        }

        public static void UnloadUnusedAssets() {
        }

        private static Object Create(string path, Type type) {
            bool untyped = type == typeof(Object);
            if (untyped || typeof(TextAsset).IsAssignableFrom(type)) {
                string file = FindFile(path);
                if (file != null) {
                    return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
                }
                if (!untyped) {
                    return null;
                }
            }

            // A typed load finds the prefab's own component when prefabs.txt names one of that type (a MainMenu for BaseDialog).
            Type[] listed = PrefabTypes(path);
            Type named = listed.Length > 0 ? listed[0] : null;
            Type component = typeof(Component).IsAssignableFrom(type) ? (named != null && type.IsAssignableFrom(named) ? named : type) : named;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || (untyped && component != null)) {
                GameObject prefab = Prefab(path);
                if (component != null && prefab.GetComponent(component) == null) {
                    Component c = prefab.AddComponent(component);
                    Fill(c, 0);
                    Values(path, c);
                    // Items the values added to a list come blank, and get their children as fields do.
                    Fill(c, 0);
                    Extras(path, prefab, listed);
                }
                return type == typeof(GameObject) || untyped ? prefab : (Object)prefab.GetComponent(type);
            }

            if (!untyped && !type.IsAbstract && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
                Object art = (Object)Activator.CreateInstance(type, true);
                art.name = Path.GetFileName(path);
                Fill(art, 0);
                Values(path, art);
                return art;
            }
            return null;
        }

        private static string FindFile(string path) {
            if (Root == null) {
                return null;
            }
            foreach (string ext in TextExtensions) {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file)) {
                    return file;
                }
            }
            return null;
        }

        /// <summary>
        /// The values an asset's serialized fields carry: Resources/PATH.prefab.json, if there, sets those fields over the
        /// filled ones (an object value sets fields of the child component already there).
        /// </summary>
        private static void Values(string path, object target) {
            string file = Root == null ? null : Path.Combine(Root, path + ".prefab.json");
            if (file != null && File.Exists(file)) {
                Newtonsoft.Json.JsonConvert.PopulateObject(File.ReadAllText(file), target,
                    new Newtonsoft.Json.JsonSerializerSettings { ContractResolver = new SerializedFields() });
            }
        }

        /// <summary>Reads the fields the engine serializes: public ones and private ones marked [SerializeField].</summary>
        private class SerializedFields : Newtonsoft.Json.Serialization.DefaultContractResolver {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) {
                List<MemberInfo> members = base.GetSerializableMembers(objectType);
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (f.IsDefined(typeof(SerializeField), false)) {
                            members.Add(f);
                        }
                    }
                }
                return members;
            }

            protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(MemberInfo member, Newtonsoft.Json.MemberSerialization memberSerialization) {
                Newtonsoft.Json.Serialization.JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Readable || member is FieldInfo;
                property.Writable = property.Writable || member is FieldInfo;
                return property;
            }
        }

        private static GameObject Prefab(string path) {
            Object found;
            if (_loaded.TryGetValue(path + "|prefab", out found)) {
                return (GameObject)found;
            }
            GameObject prefab = new GameObject(Path.GetFileName(path), true, true);
            _loaded[path + "|prefab"] = prefab;
            return prefab;
        }

        /// <summary>
        /// The further components prefabs.txt lists for the prefab (after the first type) and for its children
        /// ("path/Child: TypeName, ..." for the child object of that name, made if no field made it), filled like the
        /// main one. "Button > Method" gives the child a button whose click calls Method of the prefab's main component (or, when
        /// that has none, of the nearest widget above the child that has it), as a call wired in the engine's prefab does.
        /// </summary>
        private static void Extras(string path, GameObject prefab, Type[] listed) {
            for (int i = 1; i < listed.Length; i++) {
                if (listed[i] != null && prefab.GetComponent(listed[i]) == null) {
                    Fill(prefab.AddComponent(listed[i]), 0);
                }
            }
            foreach (string key in new List<string>(_prefabTypes.Keys)) {
                if (!key.StartsWith(path + "/")) {
                    continue;
                }
                // A child no serialized field made is added under the prefab, or under the child its path names (the engine's
                // prefab holds it as authored).
                string name = key.Substring(path.Length + 1);
                Transform child = prefab.transform.Find(name);
                if (child == null) {
                    int slash = name.LastIndexOf('/');
                    child = new GameObject(name.Substring(slash + 1), true, true).transform;
                    child.SetParentRaw(slash < 0 ? prefab.transform : prefab.transform.Find(name.Substring(0, slash)));
                }
                foreach (string entry in PrefabTypeName(key).Split(',')) {
                    // "Button > Method": a button whose click calls Method of the prefab's main component.
                    string[] parts = entry.Split('>');
                    Type t = FindType(parts[0].Trim());
                    if (t != null && child.gameObject.GetComponent(t) == null) {
                        Component c = child.gameObject.AddComponent(t);
                        Fill(c, 0);
                        Values(key, c);
                    }
                    UI.Button button = child.gameObject.GetComponent<UI.Button>();
                    if (parts.Length > 1 && button != null) {
                        button.onClick.AddPersistentCall(Receiver(child, prefab.GetComponent(listed[0]), parts[1].Trim()), parts[1].Trim());
                    }
                }
            }
        }

        /// <summary>The main component when it has the method; else the nearest component above the child that has it (a widget nested in the prefab).</summary>
        private static Component Receiver(Transform child, Component main, string method) {
            if (main.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
                return main;
            }
            for (Transform t = child.parent; t != null; t = t.parent) {
                foreach (Component c in t.gameObject.GetComponents<Component>()) {
                    if (c != null && c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
                        return c;
                    }
                }
            }
            return main;
        }

        private static Type[] PrefabTypes(string path) {
            string names = PrefabTypeName(path);
            if (names == null) {
                return new Type[0];
            }
            return Array.ConvertAll(names.Split(','), n => FindType(n.Trim()));
        }

        private static string PrefabTypeName(string path) {
            if (_prefabTypes == null) {
                _prefabTypes = new Dictionary<string, string>();
                string file = Root == null ? null : Path.Combine(Root, "prefabs.txt");
                if (file != null && File.Exists(file)) {
                    foreach (string raw in File.ReadAllLines(file)) {
                        string line = raw.Trim();
                        int colon = line.LastIndexOf(':');
                        if (line.Length == 0 || line.StartsWith("#") || colon < 0) {
                            continue;
                        }
                        _prefabTypes[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }
                }
            }
            string typeName;
            return _prefabTypes.TryGetValue(path, out typeName) ? typeName : null;
        }

        /// <summary>A component type by full or short name from the loaded assemblies.</summary>
        public static Type FindType(string typeName) {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
                Type t = a.GetType(typeName);
                if (t != null) {
                    return t;
                }
            }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
                Type[] types;
                try {
                    types = a.GetTypes();
                } catch (ReflectionTypeLoadException e) {
                    types = e.Types;
                }
                foreach (Type t in types) {
                    if (t != null && t.Name == typeName && typeof(Component).IsAssignableFrom(t)) {
                        return t;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the serialized fields what the engine's loading would: a child object of the field's name carrying the
        /// component (or the child itself for a GameObject field), blank art, empty arrays and lists, "" for strings.
        /// The items of a list of plain serializable classes are filled too, their children going under the holder.
        /// </summary>
        private static void Fill(object target, int depth, Component holder = null) {
            holder = target as Component ?? holder;
            // A sprite renderer in a prefab shows its (blank) sprite.
            SpriteRenderer renderer = target as SpriteRenderer;
            if (renderer != null && renderer.sprite == null) {
                renderer.sprite = (Sprite)Load("Sprites/Blank", typeof(Sprite));
            }
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) {
                        continue;
                    }
                    if (f.GetValue(target) is IList items && depth < FillDepth) {
                        foreach (object item in items) {
                            if (item != null && !(item is Object) && item.GetType().IsClass && item.GetType().Assembly != typeof(object).Assembly) {
                                Fill(item, depth + 1, holder);
                            }
                        }
                    }
                    if (f.GetValue(target) != null) {
                        continue;
                    }
                    object value = FieldValue(target, f.Name, f.FieldType, depth, holder);
                    if (value != null) {
                        f.SetValue(target, value);
                    }
                }
            }
        }

        private static object FieldValue(object owner, string fieldName, Type type, int depth, Component holder) {
            if (type == typeof(string)) {
                return "";
            }
            if (type.IsArray) {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                return Activator.CreateInstance(type);
            }
            if (type.IsAbstract || type.IsInterface || typeof(Delegate).IsAssignableFrom(type) || depth >= FillDepth) {
                return null;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) {
                // A canvas group governs everything under its object: the widget's own group sits on the widget's object.
                if (type == typeof(CanvasGroup) && holder != null) {
                    return holder.GetComponent<CanvasGroup>() ?? holder.gameObject.AddComponent<CanvasGroup>();
                }
                // A reference to a component that an enclosing object of the prefab carries points at that one.
                for (Transform t = holder == null || type == typeof(GameObject) ? null : holder.transform.parent; t != null; t = t.parent) {
                    Component enclosing = t.gameObject.GetComponent(type);
                    if (enclosing != null) {
                        return enclosing;
                    }
                }
                GameObject child = new GameObject(fieldName, true, true);
                // A field named ...Prefab points at another prefab asset, which lies outside the hierarchy and does not run.
                if (holder != null && !fieldName.EndsWith("Prefab", StringComparison.OrdinalIgnoreCase)) {
                    child.transform.SetParentRaw(holder.transform);
                }
                if (type == typeof(GameObject)) {
                    return child;
                }
                Component c = child.AddComponent(type) ?? child.GetComponent(type);
                if (c != null) {
                    Fill(c, depth + 1);
                }
                return c;
            }
            if (type.IsClass && (typeof(Object).IsAssignableFrom(type) || ((type.Attributes & System.Reflection.TypeAttributes.Serializable) != 0 && type.Assembly != typeof(object).Assembly))
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
                object value = Activator.CreateInstance(type, true);
                Fill(value, depth + 1, holder);
                return value;
            }
            return null;
        }
    }
}
