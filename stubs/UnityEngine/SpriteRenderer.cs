// Stand-in for the engine's UnityEngine.SpriteRenderer: holds its sprite, colour and flip, draws nothing.
namespace UnityEngine {
    public class SpriteRenderer : Renderer {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;

        public bool flipX { get; set; }
    }
}
