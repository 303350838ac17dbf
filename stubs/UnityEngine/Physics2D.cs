// Stand-in for the engine's UnityEngine.Physics2D: ray queries against the active box colliders.
using System.Collections.Generic;

namespace UnityEngine {
    public static class Physics2D {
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
