// Stand-in for the engine's UnityEngine.Sprite: a texture rectangle with its world bounds, draws nothing.
namespace UnityEngine {
    public class Sprite : Object {
        /// <summary>The engine's default: 100 texture pixels per world unit.</summary>
        private const float PixelsPerUnit = 100f;

        /// <summary>A blank 100x100 placeholder (1x1 world units), as the resource loader gives for art.</summary>
        private Sprite() : this(new Texture2D(100, 100), new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f)) {
        }

        private Sprite(Texture2D texture, Rect rect, Vector2 pivot) {
            this.texture = texture;
            Vector3 size = new Vector3(rect.width / PixelsPerUnit, rect.height / PixelsPerUnit, 0f);
            // pivot is a fraction of the rectangle, (0.5, 0.5) being its centre.
            Vector3 center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f);
            bounds = new Bounds(center, size);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
            return new Sprite(texture, rect, pivot);
        }

        public Texture2D texture { get; private set; }

        public Bounds bounds { get; private set; }
    }
}
