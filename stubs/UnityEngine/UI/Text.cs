// Stand-in for the engine's UnityEngine.UI.Text: holds its text and font settings, draws nothing.
namespace UnityEngine.UI {
    public class Text : MaskableGraphic {
        private string _text = string.Empty;

        public virtual string text {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }

        public Font font { get; set; }

        public int fontSize { get; set; } = 14;

        public FontStyle fontStyle { get; set; }
    }
}
