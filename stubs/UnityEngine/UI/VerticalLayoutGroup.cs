// Stand-in for the engine's UnityEngine.UI.VerticalLayoutGroup: a column layout, lays out nothing.
namespace UnityEngine.UI {
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup {
    }
}
