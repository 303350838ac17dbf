// Stand-in for the engine's UnityEngine.ScriptableObject: the base of data assets.
namespace UnityEngine {
    public class ScriptableObject : Object {
    }
}
