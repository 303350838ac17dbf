// Stand-in for the engine's UnityEngine.UI.HorizontalOrVerticalLayoutGroup: a row or column layout, lays out nothing.
namespace UnityEngine.UI {
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup {
        public override void CalculateLayoutInputVertical() {
        }

        public override void SetLayoutHorizontal() {
        }

        public override void SetLayoutVertical() {
        }
    }
}
