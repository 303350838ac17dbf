// Stand-in for the engine's UnityEngine.UI.LayoutGroup: the base of the layout components; lays out nothing itself.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public abstract class LayoutGroup : UIBehaviour {
        protected DrivenRectTransformTracker m_Tracker;

        public RectOffset padding { get; set; } = new RectOffset();

        public virtual void CalculateLayoutInputHorizontal() {
        }

        public abstract void CalculateLayoutInputVertical();

        public abstract void SetLayoutHorizontal();

        public abstract void SetLayoutVertical();
    }
}
