// Stand-in for the engine's UnityEngine.UI.RawImage: holds its texture rectangle, draws nothing.
namespace UnityEngine.UI {
    public class RawImage : MaskableGraphic {
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
    }
}
