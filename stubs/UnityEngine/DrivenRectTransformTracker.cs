// Stand-in for the engine's UnityEngine.DrivenRectTransformTracker: records which RectTransforms a layout drives (editor-only lock).
namespace UnityEngine {
    [System.Flags]
    public enum DrivenTransformProperties {
        None = 0,
        AnchoredPositionX = 2,
        AnchoredPositionY = 4,
        AnchoredPosition = AnchoredPositionX | AnchoredPositionY,
        AnchorMinX = 16,
        AnchorMinY = 32,
        AnchorMaxX = 64,
        AnchorMaxY = 128,
        Anchors = AnchorMinX | AnchorMinY | AnchorMaxX | AnchorMaxY,
        PivotX = 4096,
        PivotY = 8192,
        Pivot = PivotX | PivotY
    }

    /// <summary>In the engine this only stops editing in the editor; at run time it has no effect.</summary>
    public struct DrivenRectTransformTracker {
        public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties) {
        }

        public void Clear() {
        }
    }
}
