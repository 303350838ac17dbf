// Stand-in for the engine's UnityEngine.UI.LayoutUtility: named by the code, no member called.
namespace UnityEngine.UI {
    public static class LayoutUtility {
    }
}
