// Stand-in for the engine's UnityEngine.Physics2D: ray queries against the active box colliders, trigger contacts.
using System.Collections.Generic;

namespace UnityEngine {
    public static class Physics2D {
        private static HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>> _contacts = new HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>>();

        /// <summary>
        /// The engine's trigger pass, run by the frame loop: each pair of active boxes on different objects that
        /// begins to overlap sends OnTriggerEnter2D(other collider) to the scripts of both objects, once per contact.
        /// Boxes are axis-aligned as for RaycastAll.
        /// </summary>
        internal static void Step() {
            List<BoxCollider2D> boxes = new List<BoxCollider2D>();
            foreach (GameObject go in EngineLoop.AllObjects()) {
                foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D>()) {
                    if (box.isActiveAndEnabled) {
                        boxes.Add(box);
                    }
                }
            }
            var now = new HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>>();
            var entered = new List<KeyValuePair<BoxCollider2D, BoxCollider2D>>();
            for (int i = 0; i < boxes.Count; i++) {
                for (int j = i + 1; j < boxes.Count; j++) {
                    if (boxes[i].gameObject == boxes[j].gameObject || !Overlap(boxes[i], boxes[j])) {
                        continue;
                    }
                    var pair = new KeyValuePair<BoxCollider2D, BoxCollider2D>(boxes[i], boxes[j]);
                    now.Add(pair);
                    if (!_contacts.Contains(pair)) {
                        entered.Add(pair);
                    }
                }
            }
            _contacts = now;
            foreach (var pair in entered) {
                Trigger(pair.Key, pair.Value);
                Trigger(pair.Value, pair.Key);
            }
        }

        private static void Trigger(BoxCollider2D self, BoxCollider2D other) {
            if (!self.isActiveAndEnabled || !other.isActiveAndEnabled) {
                return;
            }
            foreach (MonoBehaviour b in self.gameObject.GetComponents<MonoBehaviour>()) {
                if (b.isActiveAndEnabled) {
                    EngineLoop.Send(b, "OnTriggerEnter2D", other);
                }
            }
        }

        private static bool Overlap(BoxCollider2D a, BoxCollider2D b) {
            Vector3 ca = a.transform.position, cb = b.transform.position;
            Vector3 sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            float ax = Mathf.Abs(a.size.x * sa.x) / 2f, ay = Mathf.Abs(a.size.y * sa.y) / 2f;
            float bx = Mathf.Abs(b.size.x * sb.x) / 2f, by = Mathf.Abs(b.size.y * sb.y) / 2f;
            return Mathf.Abs(ca.x - cb.x) <= ax + bx && Mathf.Abs(ca.y - cb.y) <= ay + by;
        }

        /// <summary>
        /// Every active BoxCollider2D that the ray from origin along direction
        /// crosses within distance, nearest first. Boxes are taken axis-aligned around the object's
        /// position, scaled by its world scale (rotation is not applied). A ray starting inside a box
        /// hits it at distance 0, like the engine. Objects here carry no layers, so layerMask leaves
        /// no collider out.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask) {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            Vector2 dir = direction.normalized;
            foreach (GameObject go in EngineLoop.AllObjects()) {
                foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D>()) {
                    if (box.isActiveAndEnabled) {
                        Hit(box, origin, dir, distance, hits);
                    }
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        private static void Hit(BoxCollider2D box, Vector2 origin, Vector2 dir, float distance, List<RaycastHit2D> hits) {
            Vector3 center = box.transform.position;
            Vector3 scale = box.transform.lossyScale;
            float halfX = Mathf.Abs(box.size.x * scale.x) / 2f;
            float halfY = Mathf.Abs(box.size.y * scale.y) / 2f;
            float near = 0f, far = distance;
            if (!Slab(origin.x, dir.x, center.x - halfX, center.x + halfX, ref near, ref far)
                || !Slab(origin.y, dir.y, center.y - halfY, center.y + halfY, ref near, ref far)) {
                return;
            }
            hits.Add(new RaycastHit2D { collider = box, distance = near, point = origin + dir * near });
        }

        /// <summary>Narrows [near, far] to where the ray lies between min and max on one axis.</summary>
        private static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far) {
            if (dir == 0f) {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / dir;
            float t2 = (max - origin) / dir;
            near = Mathf.Max(near, Mathf.Min(t1, t2));
            far = Mathf.Min(far, Mathf.Max(t1, t2));
            return near <= far;
        }
    }
}
