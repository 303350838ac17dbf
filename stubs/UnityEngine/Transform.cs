// Stand-in for the engine's UnityEngine.Transform: position, rotation, scale and the parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component, IEnumerable {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        private Vector3 _localPosition = Vector3.zero;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        public Transform parent {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root {
            get {
                Transform t = this;
                while (t._parent != null) {
                    t = t._parent;
                }
                return t;
            }
        }

        public int childCount {
            get { return children.Count; }
        }

        public Transform GetChild(int index) {
            return children[index];
        }

        /// <summary>
        /// Enumerates a copy of the children, so reparenting while iterating skips none, unlike
        /// Unity, which walks the live child list.
        /// </summary>
        public IEnumerator GetEnumerator() {
            return children.ToArray().GetEnumerator();
        }

        public Transform Find(string n) {
            Transform t = this;
            foreach (string part in n.Split('/')) {
                Transform next = null;
                foreach (Transform c in t.children) {
                    if (c.name == part) {
                        next = c;
                        break;
                    }
                }
                if (next == null) {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public void SetParent(Transform p) {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays) {
            if (p == _parent) {
                return;
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            SetParentRaw(p);
            if (worldPositionStays) {
                position = pos;
                rotation = rot;
                Vector3 ps = _parent != null ? _parent.lossyScale : Vector3.one;
                _localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            EngineLoop.ParentChanged(gameObject, wasActive);
        }

        internal void SetParentRaw(Transform p) {
            if (_parent != null) {
                _parent.children.Remove(this);
            }
            _parent = p;
            if (p != null) {
                p.children.Add(this);
            }
        }

        internal void TakeHierarchyFrom(Transform old) {
            Transform p = old._parent;
            if (p != null) {
                int i = p.children.IndexOf(old);
                p.children[i] = this;
            }
            _parent = p;
            foreach (Transform c in old.children) {
                c._parent = this;
                children.Add(c);
            }
            old.children.Clear();
            old._parent = null;
        }

        internal virtual void CopyLocalTo(Transform other) {
            other._localPosition = _localPosition;
            other._localRotation = _localRotation;
            other._localScale = _localScale;
        }

        private static float Div(float a, float b) {
            return b == 0f ? 0f : a / b;
        }

        public Vector3 localPosition {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale {
            get { return _localScale; }
            set { _localScale = value; }
        }

        /// <summary>
        /// Multiplies the scales axis by axis and ignores rotation, unlike Unity's lossyScale,
        /// which takes rotated parents into account.
        /// </summary>
        public Vector3 lossyScale {
            get {
                Vector3 ps = _parent != null ? _parent.lossyScale : Vector3.one;
                return new Vector3(ps.x * _localScale.x, ps.y * _localScale.y, ps.z * _localScale.z);
            }
        }

        public Vector3 position {
            get { return _parent != null ? _parent.TransformPoint(_localPosition) : _localPosition; }
            set { _localPosition = _parent != null ? _parent.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation {
            get { return _parent != null ? _parent.rotation * _localRotation : _localRotation; }
            set { _localRotation = _parent != null ? Inverse(_parent.rotation) * value : value; }
        }

        public Vector3 up {
            get { return rotation * Vector3.up; }
        }

        public Matrix4x4 localToWorldMatrix {
            get {
                Matrix4x4 local = Matrix4x4.TRS(_localPosition, _localRotation, _localScale);
                return _parent != null ? _parent.localToWorldMatrix * local : local;
            }
        }

        public Vector3 TransformPoint(Vector3 p) {
            Vector3 scaled = new Vector3(p.x * _localScale.x, p.y * _localScale.y, p.z * _localScale.z);
            Vector3 local = _localPosition + _localRotation * scaled;
            return _parent != null ? _parent.TransformPoint(local) : local;
        }

        public Vector3 InverseTransformPoint(Vector3 p) {
            Vector3 local = _parent != null ? _parent.InverseTransformPoint(p) : p;
            Vector3 v = Inverse(_localRotation) * (local - _localPosition);
            return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
        }

        private static Quaternion Inverse(Quaternion q) {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }
    }
}
