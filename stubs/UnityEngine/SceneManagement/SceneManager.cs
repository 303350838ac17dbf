// Stand-in for the engine's UnityEngine.SceneManagement.SceneManager: scenes are builders the player registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>Scene name to the code that creates its objects; the player fills this.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>Takes effect at the start of the next frame, as in the engine.</summary>
        public static void LoadScene(string sceneName) {
            EngineLoop.pendingScene = sceneName;
        }

        internal static void Load(string sceneName) {
            Action build;
            if (!Scenes.TryGetValue(sceneName, out build)) {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject root in EngineLoop.Roots()) {
                if (!root.keptOnLoad && (root.hideFlags & HideFlags.DontSave) != HideFlags.DontSave) {
                    EngineLoop.DestroyNow(root);
                }
            }
            build();
        }
    }
}
