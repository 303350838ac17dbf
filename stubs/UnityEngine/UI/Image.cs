// Stand-in for the engine's UnityEngine.UI.Image: holds its sprite and fill, draws nothing.
namespace UnityEngine.UI {
    public class Image : MaskableGraphic {
        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }

        /// <summary>Clamped to 0..1 like the engine's.</summary>
        public float fillAmount {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }
}
