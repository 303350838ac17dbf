// Stand-in for the engine's UnityEngine.RectTransform: a Transform with anchors, pivot and size; no layout pass.
namespace UnityEngine {
    public sealed class RectTransform : Transform {
        private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 _pivot = new Vector2(0.5f, 0.5f);
        private Vector2 _sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchorMin {
            get { return _anchorMin; }
            set { _anchorMin = value; }
        }

        public Vector2 anchorMax {
            get { return _anchorMax; }
            set { _anchorMax = value; }
        }

        public Vector2 pivot {
            get { return _pivot; }
            set { _pivot = value; }
        }

        public Vector2 sizeDelta {
            get { return _sizeDelta; }
            set { _sizeDelta = value; }
        }

        /// <summary>
        /// Here anchoredPosition is just localPosition's x and y, unlike Unity, where it is
        /// measured from the anchors' reference point. So the two match only when that point lies
        /// at the parent's pivot, and the same holds for anchoredPosition3D.
        /// </summary>
        public Vector2 anchoredPosition {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D {
            get { return localPosition; }
            set { localPosition = value; }
        }

        /// <summary>The size follows the anchors' stretch of the parent's rect plus sizeDelta.</summary>
        public Rect rect {
            get {
                Vector2 size = _sizeDelta;
                RectTransform p = parent as RectTransform;
                if (p != null) {
                    Rect pr = p.rect;
                    size = new Vector2(size.x + (_anchorMax.x - _anchorMin.x) * pr.width, size.y + (_anchorMax.y - _anchorMin.y) * pr.height);
                }
                return new Rect(-_pivot.x * size.x, -_pivot.y * size.y, size.x, size.y);
            }
        }

        internal override void CopyLocalTo(Transform other) {
            base.CopyLocalTo(other);
            RectTransform r = other as RectTransform;
            if (r != null) {
                r._anchorMin = _anchorMin;
                r._anchorMax = _anchorMax;
                r._pivot = _pivot;
                r._sizeDelta = _sizeDelta;
            }
        }
    }
}
