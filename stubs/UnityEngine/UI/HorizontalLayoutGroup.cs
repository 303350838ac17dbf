// Stand-in for the engine's UnityEngine.UI.HorizontalLayoutGroup: a row layout, lays out nothing.
namespace UnityEngine.UI {
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup {
    }
}
