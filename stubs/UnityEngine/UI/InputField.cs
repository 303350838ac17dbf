// Stand-in for the engine's UnityEngine.UI.InputField: holds its text; the end of an edit fires onEndEdit.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI {
    public class InputField : Selectable {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> {
        }

        /// <summary>Fired with the text when the player finishes typing (the keyboard's Done).</summary>
        public SubmitEvent onEndEdit = new SubmitEvent();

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
