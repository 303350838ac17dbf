// Stand-in for the engine's player: loads the start-up scene, runs frames and takes typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player {
    public static class Program {
        private const int DefaultUntilFrames = 600;

        /// <summary>
        /// Unlike the engine's player, which runs frames on its own, this one runs one frame after
        /// loading the start-up scene, then only as many frames as the frames and until commands
        /// ask for.
        /// </summary>
        public static int Main(string[] args) {
            string data = Path.Combine(Path.GetTempPath(), "pangolin-player");
            string env = null;
            string platform = null;
            string script = null;
            for (int i = 0; i < args.Length; i++) {
                if (args[i] == "--data" && i + 1 < args.Length) {
                    data = args[++i];
                } else if (args[i] == "--env" && i + 1 < args.Length) {
                    env = args[++i];
                } else if (args[i] == "--platform" && i + 1 < args.Length) {
                    platform = args[++i];
                } else {
                    script = args[i];
                }
            }

            Directory.CreateDirectory(data);
            Application.persistentDataPath = Path.GetFullPath(data);
            if (platform != null) {
                Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform, true);
            }
            if (env != null) {
                // The game's EnvironmentPrefs.environment: the login environment chosen for this install.
                PlayerPrefs.SetString("environment", env);
                PlayerPrefs.Save();
            }

            string game = Path.Combine(AppContext.BaseDirectory, "Pangolin.dll");
            if (File.Exists(game)) {
                Assembly.LoadFrom(game);
            }

            SetupScenes();
            SceneManager.LoadScene("Startup");
            EngineLoop.RunFrame();

            TextReader input = script != null ? new StreamReader(script) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null) {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) {
                    continue;
                }
                Console.WriteLine("> " + line);
                if (!Run(line)) {
                    break;
                }
            }
            EngineLoop.Quit();
            PlayerPrefs.Save();
            return 0;
        }

        /// <summary>
        /// The game's scenes: "Startup" (the App object and the Amazon initializer object) and "Blank", which holds only
        /// the main camera: orthographic, looking at the road (1600 units long from y = 0) from its middle.
        /// </summary>
        public static void SetupScenes() {
            LinkNativePlugins();
            // The engine builds a scene from its saved scene data, but here each scene is code
            // that creates its objects.
            SceneManager.Scenes["Startup"] = () => Build(new[] { "App", "App" }, new[] { "UnityInitializer", "Amazon.UnityInitializer" });
            SceneManager.Scenes["Blank"] = () => {
                Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
                camera.orthographic = true;
                camera.orthographicSize = 800f;
                camera.transform.position = new Vector3(0f, 800f, -10f);
            };
        }

        private static bool _nativeLinked;

        /// <summary>
        /// On the device the game's native plug-ins are linked into the player ("__Internal"); here that name loads the
        /// stand-in library built beside the player (libSAStereo.so, the music plug-in).
        /// </summary>
        private static void LinkNativePlugins() {
            if (_nativeLinked) {
                return;
            }
            _nativeLinked = true;
            NativeLibrary.SetDllImportResolver(typeof(App).Assembly, (name, assembly, searchPath) =>
                name == "__Internal" ? NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libSAStereo.so")) : IntPtr.Zero);
        }

        /// <summary>Each entry is { object name, script type name }. Scripts are added first, then the objects wake.</summary>
        private static void Build(params string[][] objects) {
            var made = new List<GameObject>();
            foreach (string[] o in objects) {
                GameObject go = new GameObject(o[0]);
                go.SetActive(false);
                Type type = Resources.FindType(o[1]);
                if (type == null) {
                    Console.WriteLine("Startup: script " + o[1] + " is not in the build");
                } else {
                    go.AddComponent(type);
                }
                made.Add(go);
            }
            foreach (GameObject go in made) {
                go.SetActive(true);
            }
        }

        private static bool Run(string line) {
            string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            try {
                switch (parts[0]) {
                    case "frames":
                        Frames(int.Parse(parts[1]));
                        break;
                    case "until":
                        Until(parts[1], parts.Length > 2 ? int.Parse(parts[2]) : DefaultUntilFrames);
                        break;
                    case "tap":
                        Tap(parts[1]);
                        break;
                    case "press":
                        Input.mousePosition = new Vector3(parts.Length > 1 ? float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : 0f, 0f, 0f);
                        Input.SetTouch(true);
                        break;
                    case "release":
                        Input.SetTouch(false);
                        break;
                    case "type":
                        TypeText(parts[1], parts.Length > 2 ? parts[2] : "");
                        break;
                    case "link":
                        AppsFlyer.OpenLink(parts[1]);
                        break;
                    case "screen":
                        foreach (GameObject root in EngineLoop.Roots()) {
                            Print(root.transform, 0);
                        }
                        break;
                    case "quit":
                        return false;
                    default:
                        Console.WriteLine("unknown command: " + parts[0]);
                        break;
                }
            } catch (Exception e) {
                Console.WriteLine("command failed: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
            }
            return true;
        }

        private static void Frames(int n) {
            for (int i = 0; i < n; i++) {
                EngineLoop.RunFrame();
            }
        }

        private static void Until(string path, int max) {
            for (int i = 0; i < max; i++) {
                GameObject go = Find(path);
                if (go != null && go.activeInHierarchy) {
                    Console.WriteLine("until " + path + ": active after " + i + " frames");
                    return;
                }
                EngineLoop.RunFrame();
            }
            GameObject last = Find(path);
            Console.WriteLine("until " + path + ": " + (last != null && last.activeInHierarchy ? "active" : "not active") + " after " + max + " frames");
        }

        /// <summary>Slash-separated names from a root object.</summary>
        public static GameObject Find(string path) {
            string[] names = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (GameObject root in EngineLoop.Roots()) {
                if (root.name != names[0]) {
                    continue;
                }
                Transform t = names.Length > 1 ? root.transform.Find(names[1]) : root.transform;
                if (t != null) {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static Component Named(GameObject go, string typeName) {
            foreach (Component c in go.GetComponents<Component>()) {
                for (Type t = c.GetType(); t != null; t = t.BaseType) {
                    if (t.Name == typeName) {
                        return c;
                    }
                }
            }
            return null;
        }

        private static object Member(object target, string name) {
            PropertyInfo p = target.GetType().GetProperty(name);
            return p != null ? p.GetValue(target) : target.GetType().GetField(name).GetValue(target);
        }

        /// <summary>
        /// The engine sends a touch through a raycast from the screen point, so an object drawn
        /// over a control would take the touch; here the tap goes straight to the object at the
        /// path, checked only for being active and interactable.
        /// </summary>
        private static void Tap(string path) {
            GameObject go = Find(path);
            if (go == null) {
                Console.WriteLine("tap: no object at " + path);
                return;
            }
            // A finger reaches only what is shown.
            if (!go.activeInHierarchy) {
                Console.WriteLine("tap: not active at " + path);
                return;
            }
            // As in the engine, a control takes no tap while it, or a canvas group over it, is not interactable.
            UnityEngine.UI.Selectable control = go.GetComponent<UnityEngine.UI.Selectable>();
            bool interactable = control == null || control.interactable;
            for (Transform t = go.transform; t != null; t = t.parent) {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                interactable &= group == null || group.interactable;
            }
            if (!interactable) {
                Console.WriteLine("tap: not interactable at " + path);
                return;
            }
            Component button = Named(go, "Button");
            if (button != null) {
                object onClick = Member(button, "onClick");
                onClick.GetType().GetMethod("Invoke", Type.EmptyTypes).Invoke(onClick, null);
                return;
            }
            Component toggle = Named(go, "Toggle");
            if (toggle != null) {
                PropertyInfo isOn = toggle.GetType().GetProperty("isOn");
                isOn.SetValue(toggle, !(bool)isOn.GetValue(toggle));
                return;
            }
            Console.WriteLine("tap: no Button or Toggle at " + path);
        }

        private static void TypeText(string path, string text) {
            GameObject go = Find(path);
            // A slider takes the number typed as its value.
            UnityEngine.UI.Slider slider = go == null ? null : go.GetComponent<UnityEngine.UI.Slider>();
            if (slider != null) {
                slider.value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                return;
            }
            Component field = go == null ? null : Named(go, "InputField");
            if (field == null) {
                Console.WriteLine("type: no InputField or Slider at " + path);
                return;
            }
            field.GetType().GetProperty("text").SetValue(field, text);
            // Typing ends as on the device's keyboard (Done), which ends the edit.
            object onEndEdit = Member(field, "onEndEdit");
            onEndEdit.GetType().GetMethod("Invoke").Invoke(onEndEdit, new object[] { field.GetType().GetProperty("text").GetValue(field) });
        }

        private static void Print(Transform t, int depth) {
            if (!t.gameObject.activeSelf) {
                return;
            }
            var sb = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
            foreach (Component c in t.GetComponents<Component>()) {
                PropertyInfo p = c.GetType().GetProperty("text", typeof(string));
                if (p != null) {
                    sb.Append("  \"").Append(p.GetValue(c)).Append('"');
                }
            }
            Console.WriteLine(sb);
            for (int i = 0; i < t.childCount; i++) {
                Print(t.GetChild(i), depth + 1);
            }
        }
    }
}
