// Stand-in for the engine's UnityEngine.BoxCollider2D: a box in the object's local space, hit by Physics2D queries.
namespace UnityEngine {
    public class BoxCollider2D : Collider2D {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }
}
