// Stand-in for the engine's UnityEngine.Collider2D: the base of the 2D colliders.
namespace UnityEngine {
    public class Collider2D : Behaviour {
    }
}
