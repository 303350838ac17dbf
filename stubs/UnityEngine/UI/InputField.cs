// Stand-in for the engine's UnityEngine.UI.InputField: holds its text.
namespace UnityEngine.UI {
    public class InputField : Selectable {
        private string _text = string.Empty;

        /// <summary>0 means no limit.</summary>
        public int characterLimit { get; set; }

        /// <summary>Cut to characterLimit when one is set, like the engine's.</summary>
        public string text {
            get { return _text; }
            set {
                string v = value ?? string.Empty;
                if (characterLimit > 0 && v.Length > characterLimit) {
                    v = v.Substring(0, characterLimit);
                }
                _text = v;
            }
        }
    }
}
