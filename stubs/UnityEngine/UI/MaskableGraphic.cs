// Stand-in for the engine's UnityEngine.UI.MaskableGraphic: a Graphic that a mask could clip.
namespace UnityEngine.UI {
    public abstract class MaskableGraphic : Graphic {
    }
}
