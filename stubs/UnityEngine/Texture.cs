// Stand-in for the engine's UnityEngine.Texture: the base of the texture assets.
namespace UnityEngine {
    public class Texture : Object {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
}
